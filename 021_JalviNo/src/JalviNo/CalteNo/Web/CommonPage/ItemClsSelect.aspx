<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ItemClsSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:Button ID="btnInsert" runat="server" Text="btnInsert" />
    <asp:Button ID="btnOK1" runat="server" Text="btnOK1" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" OnSorting="gvItemList_Sorting" OnPageIndexChanging="gvItemList_PageIndexChanging" OnRowDataBound="gvItemList_RowDataBound" AutoGenerateColumns="False"><Columns><tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" /><tc3:BoundFieldEx ColName="item_clsno" DataField="item_clsno" HeaderText="编码" /><tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="名称" /></Columns></tc3:GridViewEx>
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="hidQuery" />
    <asp:TextBox ID="hidflg" runat="server" />
    <asp:TextBox ID="txtItemNO" runat="server" />
    <asp:TextBox ID="txtPageName" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" />
</form>
</body>
</html>
