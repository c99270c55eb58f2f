<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_MobileAdm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>手机管理</title></head>
<body>
<form id="form1" runat="server">
    <h3>手机管理</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>保存网址：<asp:TextBox ID="txtWWW" runat="server" /></div>
    <asp:Button ID="btnMobile" runat="server" Text="btnMobile" />
    <asp:Image ID="imgMobile" runat="server" />
    <asp:Label ID="lbShow" runat="server"></asp:Label>
    <asp:Button ID="btnDownload" runat="server" OnClick="btnDownload_Click" Text="btnDownload" />
</form>
</body>
</html>
