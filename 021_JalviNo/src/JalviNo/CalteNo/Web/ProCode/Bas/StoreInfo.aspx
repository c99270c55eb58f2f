<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_StoreInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" />
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidParent" runat="server" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:HiddenField ID="hidTreeSelectedValue" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound"></tc3:GridViewEx>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
</form>
</body>
</html>
