<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_CompanyLogoUpFile" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:TextBox ID="hidUpType" runat="server" />
    <input type="button" id="btnUpload" runat="server" OnServerClick="btnUpload_ServerClick" />
</form>
</body>
</html>
