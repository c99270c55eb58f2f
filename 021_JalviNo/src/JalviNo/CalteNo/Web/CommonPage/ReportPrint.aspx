<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommenPage_ReportPrint" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>报表打印</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>报表打印</h3>
</form>
</body>
</html>
