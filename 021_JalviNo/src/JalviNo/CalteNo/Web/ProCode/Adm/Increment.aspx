<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Increment" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>增值服务</title></head>
<body>
<form id="form1" runat="server">
    <h3>增值服务</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>增值项目：<asp:DropDownList ID="ddlItem" runat="server"><asp:ListItem Value="2" Text="促销策略" /><asp:ListItem Value="17" Text="功能17" /><asp:ListItem Value="18" Text="功能18" /><asp:ListItem Value="19" Text="变价策略" /><asp:ListItem Value="20" Text="厂商扣款" /><asp:ListItem Value="23" Text="翼支付" /><asp:ListItem Value="24" Text="人脸识别" /><asp:ListItem Value="25" Text="功能25" /><asp:ListItem Value="26" Text="功能26" /><asp:ListItem Value="27" Text="运营中心" /><asp:ListItem Value="31" Text="功能31" /><asp:ListItem Value="35" Text="功能35" /></asp:DropDownList></div>
    <table><tr id="trSpecial" runat="server"><td></td></tr></table>
    <div>分店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>特殊注册信息：<asp:TextBox ID="txtSpecialRegInfo" runat="server" /></div>
    <div>许可证号：<asp:TextBox ID="txtValidateCode" runat="server" /></div>
    <asp:Button ID="btnValidate" runat="server" OnClick="btnValidate_Click" Text="注册" />
</form>
</body>
</html>
