<%@ Page Language="C#" AutoEventWireup="true" Inherits="MainPage_MainFlow" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>业务流程</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>业务流程</h3>
</form>
</body>
</html>
