<%@ Page Language="C#" AutoEventWireup="true" Inherits="BaseSheetExport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导出</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>导出</h3>
</form>
</body>
</html>
