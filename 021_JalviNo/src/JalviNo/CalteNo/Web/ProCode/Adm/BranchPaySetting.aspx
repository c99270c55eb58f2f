<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_BranchPaySetting" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>门店支付设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店支付设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>门店：<uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" /></div>
    <asp:Button ID="Button1" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <div>云付Pay商户号：<asp:TextBox ID="txtShopno" runat="server" /></div>
    <asp:CheckBox ID="ckSpayFaceFirst" runat="server" OnCheckedChanged="ckSpayFaceFirst_CheckedChanged" AutoPostBack="True" Text="是否优先启用云付pay刷脸" />
    <div>云付Pay商户名称：<asp:TextBox ID="txtPayName" runat="server" /></div>
    <div>支付宝版本：<asp:RadioButton ID="rdoZfb1" runat="server" GroupName="rdoZfb" Text="1.0" />
    <asp:RadioButton ID="rdoZfb2" runat="server" GroupName="rdoZfb" Text="2.0" /></div>
    <asp:CheckBox ID="UseAliPayAuthorization" runat="server" Text="是否使用支付宝授权" />
    <div>支付宝合作者身份ID：<asp:TextBox ID="txtPartnerID" runat="server" /></div>
    <div>商户支付宝账号交易安全校验码：<asp:TextBox ID="txtMD5KEY" runat="server" /></div>
    <div>开发者ID：<asp:TextBox ID="txtAppID" runat="server" /></div>
    <div>商户私钥：<asp:TextBox ID="txtPrivateKey" runat="server" /></div>
    <div>支付宝公钥：<asp:TextBox ID="txtPublicKey" runat="server" /></div>
    <div>优惠模式：<asp:DropDownList ID="ddlDisMode" runat="server" /></div>
    <div>微信公众号：<asp:TextBox ID="txtWGZH" runat="server" /></div>
    <div>商户号：<asp:TextBox ID="txtWSHH" runat="server" /></div>
    <div>子商户号：<asp:TextBox ID="txtWZSHH" runat="server" /></div>
    <div>子公众号/小程序Appid：<asp:TextBox ID="txtFaceAppId" runat="server" /></div>
    <div>支付API密钥：<asp:TextBox ID="txtWAPI" runat="server" /></div>
    <div>服务器地址：<asp:TextBox ID="txtWAddr" runat="server" /></div>
    <div id="Div6" runat="server"></div>
    <div id="Div8" runat="server"></div>
    <div>电信商户appid：<asp:TextBox ID="txtSYZappid" runat="server" /></div>
    <div>电信商户appsecret：<asp:TextBox ID="txtAppsecret" runat="server" /></div>
    <div>电信商户openid：<asp:TextBox ID="txtOpenid" runat="server" /></div>
    <div id="Div9" runat="server"></div>
    <div id="Div10" runat="server"></div>
    <div>翼支付交易KEY：<asp:TextBox ID="txtKEY" runat="server" /></div>
    <div>翼支付MD5KEY：<asp:TextBox ID="txtMD5KEYNew" runat="server" /></div>
    <div>翼支付商户号：<asp:TextBox ID="txtYZFSHH" runat="server" /></div>
    <asp:CheckBox ID="cbxISYZFPrint" runat="server" Text="翼支付打印" />
    <div>翼支付打印次数：<asp:TextBox ID="txtYZFPrintNum" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" OnClientClick="return CheckShop();" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
<script type="text/javascript">
    /* 保存: a typed merchant number is looked up with the payment service first: one it does not know is not saved,
       the name it gives fills the name box. */
    function CheckShop() {
        var no = trim(_el('txtShopno').value);
        if (no == '') return true;
        var name = ProCode_Adm_BranchPaySetting.CheckShopNo(no).value;
        if (name == '') { alert('云付Pay商户号不存在，请重新输入！'); return false; }
        if (name != 'ok') _el('txtPayName').value = name;
        return true;
    }
</script>
</form>
</body>
</html>
