<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_About" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>关于</title></head>
<body>
<form id="form1" runat="server">
    <h3>关于</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="lblVersion" runat="server"></asp:Label>
    <asp:Label ID="lblPOSVersion" runat="server"></asp:Label>
    <asp:Label ID="lblPOSBuild" runat="server"></asp:Label>
    <asp:Label ID="lblUser" runat="server"></asp:Label>
    <asp:Label ID="lblSiteNumber" runat="server"></asp:Label>
    <asp:Label ID="lblDogNumber" runat="server"></asp:Label>
    <asp:Label ID="lblRegDate" runat="server"></asp:Label>
    <asp:Label ID="lblCustom" runat="server"></asp:Label>
    <asp:Label ID="lblArea" runat="server"></asp:Label>
</form>
</body>
</html>
