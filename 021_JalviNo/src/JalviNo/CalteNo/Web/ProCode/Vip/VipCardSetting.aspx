<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipCardSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员卡设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员卡设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>储值卡类型：<asp:DropDownList ID="ddlCardType" runat="server" /></div>
    <div>读卡器类型：<asp:DropDownList ID="ddlIcwType" runat="server" /></div>
    <div>读卡器端口：<asp:DropDownList ID="ddlConc" runat="server" /></div>
    <div>IC卡类型：<asp:DropDownList ID="ddlIcType" runat="server" /></div>
    <div>卡号前缀：<asp:TextBox ID="txtCardNoPreText" runat="server" /></div>
    <div>卡号后缀：<asp:TextBox ID="txtCardNoAfterText" runat="server" /></div>
    <div>波特率：<asp:TextBox ID="txtL" runat="server" /></div>
    <div>卡密码：<asp:TextBox ID="txtM1CardPwd" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" />
</form>
</body>
</html>
