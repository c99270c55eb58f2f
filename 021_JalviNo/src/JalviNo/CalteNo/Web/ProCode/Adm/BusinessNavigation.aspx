<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_BusinessNavigation" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <input type="hidden" id="hidIsShowRpt" runat="server" />
    <input type="hidden" id="hidMenu" runat="server" />
    <asp:Literal ID="literContent" runat="server" />
</form>
</body>
</html>
