<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_FiltrateWhere" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Literal ID="ltlTitle" runat="server" />
    <asp:Button ID="btnCancel" runat="server" Text="btnCancel" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
</form>
</body>
</html>
