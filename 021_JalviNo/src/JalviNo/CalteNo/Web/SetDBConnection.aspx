<%@ Page Language="C#" AutoEventWireup="true" Inherits="SetDBConnection" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txServer" runat="server" />
    <asp:TextBox ID="txDatabase" runat="server" />
    <asp:TextBox ID="txSaName" runat="server" />
    <asp:TextBox ID="txSaPwd" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
