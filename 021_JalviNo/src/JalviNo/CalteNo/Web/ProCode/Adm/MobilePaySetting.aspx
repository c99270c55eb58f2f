<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="支付设置" Inherits="ProCode_Adm_MobilePaySetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>支付设置</h3>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>支付宝版本：<asp:RadioButton ID="rdoZfb1" runat="server" GroupName="rdoZfb" Text="1.0" />
    <asp:RadioButton ID="rdoZfb2" runat="server" GroupName="rdoZfb" Text="2.0" /></div>
    <asp:CheckBox ID="UseAliPayAuthorization" runat="server" onclick="zfbCheckBox()" Text="是否使用支付宝授权" />
    <div>支付宝合作者身份ID：<asp:TextBox ID="txtPartnerID" runat="server" /></div>
    <div>商户支付宝账号交易安全校验码：<asp:TextBox ID="txtMD5KEY" runat="server" /></div>
    <div>开发者ID：<asp:TextBox ID="txtAppID" runat="server" /></div>
    <div>商户私钥：<asp:TextBox ID="txtPrivateKey" runat="server" /></div>
    <div>支付宝公钥：<asp:TextBox ID="txtPublicKey" runat="server" /></div>
    <div>优惠模式：<asp:DropDownList ID="ddlDisMode" runat="server" /></div>
    <input type="button" id="btnSetBranch" runat="server" value="设置" />
    <div>微信公众号：<asp:TextBox ID="txtWGZH" runat="server" /></div>
    <div>商户号：<asp:TextBox ID="txtWSHH" runat="server" /></div>
    <div>子商户号：<asp:TextBox ID="txtWZSHH" runat="server" /></div>
    <div>子公众号/小程序Appid：<asp:TextBox ID="txtFaceAppId" runat="server" /></div>
    <div>支付API密钥：<asp:TextBox ID="txtWAPI" runat="server" /></div>
    <div>服务器地址：<asp:TextBox ID="txtWAddr" runat="server" /></div>
    <div id="Div7" runat="server"></div>
    <div id="Div6" runat="server"></div>
    <div>电信商户appid：<asp:TextBox ID="txtSYZappid" runat="server" /></div>
    <div>电信商户appsecret：<asp:TextBox ID="txtAppsecret" runat="server" /></div>
    <div>电信商户openid：<asp:TextBox ID="txtOpenid" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
<script type="text/javascript">
    /* 使用支付宝授权: with the authorization the merchant's own keys are not used, so their boxes are closed (as the
       page opens them: Show). */
    function zfbCheckBox() {
        var on = _el('UseAliPayAuthorization');
        ['txtPrivateKey', 'txtPublicKey'].forEach(function (id) {
            var t = _el(id);
            if (t && on) t.disabled = on.checked;
        });
    }
</script>
</asp:Content>
