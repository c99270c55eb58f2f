<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipCardSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlCardType" runat="server" />
    <asp:DropDownList ID="ddlIcwType" runat="server" />
    <asp:DropDownList ID="ddlConc" runat="server" />
    <asp:DropDownList ID="ddlIcType" runat="server" />
    <asp:TextBox ID="txtCardNoPreText" runat="server" />
    <asp:TextBox ID="txtCardNoAfterText" runat="server" />
    <asp:TextBox ID="txtL" runat="server" />
    <asp:TextBox ID="txtM1CardPwd" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
</form>
</body>
</html>
