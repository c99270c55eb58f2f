<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommenPage_SheetList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>单据列表</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>单据列表</h3>
</form>
</body>
</html>
