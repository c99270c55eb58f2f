<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_SysTool" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统工具</title></head>
<body>
<form id="form1" runat="server">
    <h3>系统工具</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
</form>
</body>
</html>
