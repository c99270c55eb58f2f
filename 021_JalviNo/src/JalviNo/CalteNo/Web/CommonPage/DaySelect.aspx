<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_DaySelect" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="hidsendValue" runat="server" />
    <asp:TextBox ID="hidsetId" runat="server" />
</form>
</body>
</html>
