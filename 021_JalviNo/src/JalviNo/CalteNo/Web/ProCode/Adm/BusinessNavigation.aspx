<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_BusinessNavigation" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>业务导航</title></head>
<body>
<form id="form1" runat="server">
    <h3>业务导航</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <input type="hidden" id="hidIsShowRpt" runat="server" />
    <input type="hidden" id="hidMenu" runat="server" />
    <asp:Literal ID="literContent" runat="server" />
</form>
</body>
</html>
