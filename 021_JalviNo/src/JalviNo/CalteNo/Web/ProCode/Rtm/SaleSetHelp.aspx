<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleSetHelp" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>零售设置说明</title></head>
<body>
<form id="form1" runat="server">
    <h3>零售设置说明</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
</form>
</body>
</html>
