<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_eShopVipSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>微店会员设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>微店会员设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="hidisGuide" runat="server" Style="display: none" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    微店：<asp:RadioButtonList ID="rblShop" runat="server" OnSelectedIndexChanged="rbl_OnSelectedIndexChanged" AutoPostBack="True" />
    <asp:Button ID="btnApp" runat="server" OnClick="btnApp_Click" Text="激活线上功能" />
    <asp:Label ID="lblAppMessage" runat="server"></asp:Label>
    <asp:TextBox ID="hidId" runat="server" Style="display: none" />
</form>
</body>
</html>
