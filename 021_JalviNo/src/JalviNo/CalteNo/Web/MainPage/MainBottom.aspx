<%@ Page Language="C#" AutoEventWireup="true" Inherits="MainPage_MainBottom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>状态栏</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>状态栏</h3>
</form>
</body>
</html>
