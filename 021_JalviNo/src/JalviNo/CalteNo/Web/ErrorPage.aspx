<%@ Page Language="C#" AutoEventWireup="true" Inherits="ErrorPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Literal ID="ltlPage" runat="server" />
    <asp:Literal ID="ltlErrorSummary" runat="server" />
    <asp:TextBox ID="ltlStack" runat="server" />
</form>
</body>
</html>
