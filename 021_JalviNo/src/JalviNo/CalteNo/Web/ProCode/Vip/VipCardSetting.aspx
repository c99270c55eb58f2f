<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipCardSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员卡设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员卡设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>储值卡类型：<asp:DropDownList ID="ddlCardType" runat="server"><asp:ListItem Value="NONE" Text="无" /><asp:ListItem Value="MAG" Text="磁条卡" /><asp:ListItem Value="IC" Text="IC卡" /></asp:DropDownList></div>
    <div>读卡器类型：<asp:DropDownList ID="ddlIcwType" runat="server"><asp:ListItem Value="NONE" Text="无" /><asp:ListItem Value="MW" Text="明华" /><asp:ListItem Value="DK" Text="德卡" /></asp:DropDownList></div>
    <div>读卡器端口：<asp:DropDownList ID="ddlConc" runat="server"><asp:ListItem Value="NONE" Text="NONE" /><asp:ListItem Value="COM1" Text="COM1" /><asp:ListItem Value="COM2" Text="COM2" /><asp:ListItem Value="COM3" Text="COM3" /><asp:ListItem Value="COM4" Text="COM4" /></asp:DropDownList></div>
    <div>IC卡类型：<asp:DropDownList ID="ddlIcType" runat="server"><asp:ListItem Value="NONE" Text="无" /><asp:ListItem Value="M1" Text="M1卡" /><asp:ListItem Value="4442" Text="4442卡" /></asp:DropDownList></div>
    <div>卡号前缀：<asp:TextBox ID="txtCardNoPreText" runat="server" /></div>
    <div>卡号后缀：<asp:TextBox ID="txtCardNoAfterText" runat="server" /></div>
    <div>波特率：<asp:TextBox ID="txtL" runat="server" /></div>
    <div>卡密码：<asp:TextBox ID="txtM1CardPwd" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
</form>
</body>
</html>
