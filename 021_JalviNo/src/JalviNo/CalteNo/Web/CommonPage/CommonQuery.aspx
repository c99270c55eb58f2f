<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommenPage_CommonQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>通用查询</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>通用查询</h3>
</form>
</body>
</html>
