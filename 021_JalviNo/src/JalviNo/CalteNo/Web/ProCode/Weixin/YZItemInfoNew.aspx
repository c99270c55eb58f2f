<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Weixin_YZItemInfoNew" Title="有赞商品(新)" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>有赞商品(新)</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divTree"><asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItem_clsno_SelectedNodeChanged" OnTreeNodePopulate="TVItem_clsno_OnTreeNodePopulate" /></div>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnClassDown" runat="server" OnServerClick="btnClassDown_Click">下载类别</button>
    <button type="button" id="btnItems" runat="server" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidItemNO')">添加商品</button>
    <button type="button" id="btnDeleteItem" runat="server" OnServerClick="btnDeleteItem_Click">删除商品</button>
    <button type="button" id="btnItemUp" runat="server" OnServerClick="btnItemUp_Click">上传商品</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemNO" runat="server" Style="display: none" onchange="_postBack('ctl00_MPContent_btnSet','SelectItems')" />
    <asp:TextBox ID="hidItemDetail" runat="server" Style="display: none" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemCls" runat="server" data-selbox="hidSheet_No" data-selcol="1" OnBind="gvItemCls_Bind" OnCellEdit="gvItemCls_CellEdit" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="商品编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:EditCellField ColName="price" DataField="price" HeaderText="价格" />
        <tc3:BoundFieldEx ColName="orgi_price" DataField="orgi_price" HeaderText="原价" />
        <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="库存" />
        <tc3:BoundFieldEx ColName="saleflag" DataField="saleflag" HeaderText="上架" />
        <tc3:BoundFieldEx ColName="upflag" DataField="upflag" HeaderText="已上传" />
        <tc3:BoundFieldEx ColName="num_iid" DataField="num_iid" HeaderText="有赞商品ID" />
        <tc3:EditCellField ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" Style="display: none" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItem" runat="server" Style="display: none" />
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" Text="更新商品" />
</asp:Content>
