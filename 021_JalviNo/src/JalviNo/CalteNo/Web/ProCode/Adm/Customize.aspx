<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Customize" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>自定义桌面</title></head>
<body>
<form id="form1" runat="server">
    <h3>自定义桌面</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="IDS" runat="server" />
    <asp:TextBox ID="IDSNO" runat="server" />
    <asp:TreeView ID="TVRoles" runat="server" OnSelectedNodeChanged="TVRoles_SelectedNodeChanged" />
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="复制" />
    <asp:Button ID="btnGrintCoty" runat="server" OnClick="btnGrintCoty_Click" Text="btnGrintCoty" />
    <asp:CheckBox ID="cbAll" runat="server" />
    <asp:DropDownList ID="ddlMoudle" runat="server" OnSelectedIndexChanged="ddlMoudle_SelectedIndexChanged" AutoPostBack="True" />
    <div id="divHead" runat="server"></div>
    <div id="divRight" runat="server"></div>
    <tc3:GridViewEx ID="gvRoleGrant" runat="server"></tc3:GridViewEx>
    <asp:TextBox ID="hidIsSave" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentRole" runat="server" Style="display: none" />
    <asp:TextBox ID="hidRolesNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectRoleId" runat="server" Style="display: none" />
    <asp:Panel ID="pnlCopy" runat="server"></asp:Panel>
    <table><tr><td id="tdRoles" runat="server"></td></tr></table>
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="复制" />
    <asp:Button ID="btnSaves" runat="server" OnClick="btnSaves_Click" Text="权限保存" />
</form>
</body>
</html>
