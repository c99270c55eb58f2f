<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemPlace" Title="商品货位" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>商品货位</h3>
    <asp:TreeView ID="TVItemType" runat="server" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    导入文件：<asp:FileUpload ID="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" data-selbox="hidClsNo" data-selcol="0" AutoGenerateColumns="false" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound"><Columns>
        <tc3:HyperLinkFieldEx ColName="place_no" DataTextField="place_no" HeaderText="货位编码" />
        <tc3:BoundFieldEx ColName="place_name" DataField="place_name" HeaderText="货位名称" />
        <tc3:BoundFieldEx ColName="parent_place" DataField="parent_place" HeaderText="上级货位" />
        <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
        <tc3:BoundFieldEx ColName="place_desc" DataField="place_desc" HeaderText="描述" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
    </Columns></tc3:GridViewEx>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:TextBox ID="hidParent" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidTreeSelectedValue" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" Style="display: none" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导入" />
</asp:Content>
