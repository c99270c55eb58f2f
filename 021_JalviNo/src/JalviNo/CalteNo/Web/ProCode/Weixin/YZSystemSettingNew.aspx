<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZSystemSettingNew" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtAppID" runat="server" />
    <asp:TextBox ID="txtAppSecert" runat="server" />
    <asp:TextBox ID="txtBranchNo" runat="server" />
    <asp:TextBox ID="txtToken" runat="server" />
    <asp:Button ID="btnToken" runat="server" OnClick="btnToken_Click" Text="btnToken" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
