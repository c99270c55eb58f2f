<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_InitialSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlToolType" runat="server" />
    <asp:TextBox ID="txtDBIP" runat="server" />
    <asp:TextBox ID="txtDBName" runat="server" />
    <asp:TextBox ID="txtDBPort" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" Text="btnUpdate" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
</form>
</body>
</html>
