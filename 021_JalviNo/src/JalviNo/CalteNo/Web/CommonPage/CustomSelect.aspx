<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_CustomSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>客户选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3><%= Page.Title %></h3>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:Button ID="btnOK1" runat="server" Text="确定" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" OnSorting="gvItemList_Sorting" OnPageIndexChanging="gvItemList_PageIndexChanging" OnRowDataBound="gvItemList_RowDataBound" AutoGenerateColumns="False">
        <Columns>
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="code" DataField="code" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="name" DataField="name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" />
    <asp:TextBox ID="hidflg" runat="server" Style="display: none" />
    <asp:TextBox ID="txtItemNO" runat="server" Style="display: none" />
    <asp:TextBox ID="txtPageName" runat="server" Style="display: none" />
    编码/助记码/名称：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" Style="display: none" />
</form>
</body>
</html>
