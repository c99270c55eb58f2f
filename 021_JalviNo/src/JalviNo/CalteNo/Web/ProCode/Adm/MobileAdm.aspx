<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_MobileAdm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtWWW" runat="server" />
    <asp:Button ID="btnMobile" runat="server" Text="btnMobile" />
    <asp:Image ID="imgMobile" runat="server" />
    <asp:Label ID="lbShow" runat="server"></asp:Label>
    <asp:Button ID="btnDownload" runat="server" OnClick="btnDownload_Click" Text="btnDownload" />
</form>
</body>
</html>
