<%@ Page Language="C#" AutoEventWireup="true" Inherits="ErrorPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统错误</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>系统错误</h3>
    <p>页面：<asp:Literal ID="ltlPage" runat="server" /></p>
    <p>错误：<asp:Literal ID="ltlErrorSummary" runat="server" /></p>
    <asp:TextBox ID="ltlStack" runat="server" Style="display: none" />
</form>
</body>
</html>
