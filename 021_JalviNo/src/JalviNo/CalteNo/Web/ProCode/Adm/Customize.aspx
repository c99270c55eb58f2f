<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Customize" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="IDS" runat="server" />
    <asp:TextBox ID="IDSNO" runat="server" />
    <asp:TreeView ID="TVRoles" runat="server" OnSelectedNodeChanged="TVRoles_SelectedNodeChanged" />
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="btnCopySave" />
    <asp:Button ID="btnGrintCoty" runat="server" OnClick="btnGrintCoty_Click" Text="btnGrintCoty" />
    <asp:CheckBox ID="cbAll" runat="server" />
    <asp:DropDownList ID="ddlMoudle" runat="server" OnSelectedIndexChanged="ddlMoudle_SelectedIndexChanged" AutoPostBack="True" />
    <div id="divHead" runat="server"></div>
    <div id="divRight" runat="server"></div>
    <tc3:GridViewEx ID="gvRoleGrant" runat="server"></tc3:GridViewEx>
    <asp:TextBox ID="hidIsSave" runat="server" />
    <asp:TextBox ID="hidParentRole" runat="server" />
    <asp:TextBox ID="hidRolesNo" runat="server" />
    <asp:TextBox ID="hidSelectRoleId" runat="server" />
    <asp:Panel ID="pnlCopy" runat="server"></asp:Panel>
    <table><tr><td id="tdRoles" runat="server"></td></tr></table>
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="btnCopyClose" />
    <asp:Button ID="btnSaves" runat="server" OnClick="btnSaves_Click" Text="btnSaves" />
</form>
</body>
</html>
