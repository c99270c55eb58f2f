<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_UpdateItemList" Title="商品更新清单" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>商品更新清单</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    分类方式：<asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">类别</asp:ListItem><asp:ListItem Value="1">品牌</asp:ListItem><asp:ListItem Value="2">供应商</asp:ListItem></asp:DropDownList>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    导入文件：<input type="file" id="fileUploadItemNo" runat="server" />
    <button type="button" id="btnImport" runat="server" style="display: none">导入</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="window.close()">返回</button>
    <asp:TextBox ID="hidItemN0" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPageIndex" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidClsPPSup" runat="server" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    关键字：<asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <input type="checkbox" id="chkItemOut" runat="server" />隐藏淘汰商品
    <input type="checkbox" id="chkItemAll" runat="server" />
    <div id="lbItemAll" runat="server">全部商品</div>
    每页行数：<asp:TextBox ID="txtPageSize" runat="server" />
    <div id="labRemark" runat="server"></div>
    <tc3:GridViewEx ID="gvOrderList" runat="server" data-selbox="hidItemN0" AutoGenerateColumns="false" OnRowDataBound="gvOrderList_RowDataBound" OnBind="gvOrderList_Bind"><Columns>
        <tc3:CheckBoxFieldEx ColName="chkItem" ColFlag="2" />
        <tc3:TemplateFieldEx ColName="item_no" HeaderText="货号"><ItemTemplate><asp:LinkButton ID="lbItem_no" runat="server" OnClick="lbItem_no_Click" Text='<%# Eval("item_no") %>' /></ItemTemplate></tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别" />
        <tc3:BoundFieldEx ColName="item_brandname" DataField="item_brandname" HeaderText="品牌" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="进价" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        <tc3:BoundFieldEx ColName="vip_price" DataField="vip_price" HeaderText="会员价" />
        <tc3:BoundFieldEx ColName="main_supcust" DataField="main_supcust" HeaderText="主供应商" />
        <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="库存" />
    </Columns></tc3:GridViewEx>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidItemSheet_No" runat="server" Style="display: none" />
    <asp:Button ID="btnClothesAdd" runat="server" OnClick="btnClothesAdd_Click" Text="服装新增" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" Style="display: none" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导入" />
</asp:Content>
