<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_BranchItemPriceSet" Title="门店商品价格" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>门店商品价格</h3>
    <asp:TreeView ID="TVVipType" runat="server" OnSelectedNodeChanged="TVVip_Type_SelectedNodeChanged" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    导入文件：<asp:FileUpload ID="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" />
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" AutoGenerateColumns="false" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound" data-selbox="hidCardID" data-selkey="{0}&amp;branch_name={1}&amp;item_no={2}&amp;item_name={3}"><Columns>
        <tc3:HyperLinkFieldEx ColName="branch_no" DataTextField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:HyperLinkFieldEx ColName="item_no" DataTextField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        <tc3:BoundFieldEx ColName="sale_min_price" DataField="sale_min_price" HeaderText="最低售价" />
        <tc3:BoundFieldEx ColName="sale_max_price" DataField="sale_max_price" HeaderText="最高售价" />
        <tc3:BoundFieldEx ColName="price_memo" DataField="price_memo" HeaderText="价格说明" />
        <tc3:BoundFieldEx ColName="dm_min_vol" DataField="dm_min_vol" HeaderText="最低陈列量" />
        <tc3:BoundFieldEx ColName="dm_max_vol" DataField="dm_max_vol" HeaderText="最高陈列量" />
        <tc3:BoundFieldEx ColName="dm_memo" DataField="dm_memo" HeaderText="陈列说明" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns></tc3:GridViewEx>
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    关键字：<asp:TextBox ID="txtCardID" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" Style="display: none" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导入" />
</asp:Content>
