<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_SysTool" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
</form>
</body>
</html>
