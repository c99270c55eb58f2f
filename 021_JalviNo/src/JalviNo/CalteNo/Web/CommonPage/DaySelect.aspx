<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_DaySelect" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>日期选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>日期选择</h3>
    <asp:TextBox ID="hidsendValue" runat="server" Style="display: none" />
    <asp:TextBox ID="hidsetId" runat="server" Style="display: none" />
</form>
</body>
</html>
