<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_eShopVipSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="hidisGuide" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButtonList ID="rblShop" runat="server" />
    <asp:Button ID="btnApp" runat="server" OnClick="btnApp_Click" Text="btnApp" />
    <asp:Label ID="lblAppMessage" runat="server"></asp:Label>
    <asp:TextBox ID="hidId" runat="server" />
</form>
</body>
</html>
