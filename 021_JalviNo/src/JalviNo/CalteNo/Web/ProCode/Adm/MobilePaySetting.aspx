<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_MobilePaySetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoZfb1" runat="server" GroupName="rdoZfb" />
    <asp:RadioButton ID="rdoZfb2" runat="server" GroupName="rdoZfb" />
    <asp:CheckBox ID="UseAliPayAuthorization" runat="server" onclick="zfbCheckBox()" />
    <asp:TextBox ID="txtPartnerID" runat="server" />
    <asp:TextBox ID="txtMD5KEY" runat="server" />
    <asp:TextBox ID="txtAppID" runat="server" />
    <asp:TextBox ID="txtPrivateKey" runat="server" />
    <asp:TextBox ID="txtPublicKey" runat="server" />
    <asp:DropDownList ID="ddlDisMode" runat="server" />
    <input type="button" id="btnSetBranch" runat="server" />
    <asp:TextBox ID="txtWGZH" runat="server" />
    <asp:TextBox ID="txtWSHH" runat="server" />
    <asp:TextBox ID="txtWZSHH" runat="server" />
    <asp:TextBox ID="txtFaceAppId" runat="server" />
    <asp:TextBox ID="txtWAPI" runat="server" />
    <asp:TextBox ID="txtWAddr" runat="server" />
    <div id="Div7" runat="server"></div>
    <div id="Div6" runat="server"></div>
    <asp:TextBox ID="txtSYZappid" runat="server" />
    <asp:TextBox ID="txtAppsecret" runat="server" />
    <asp:TextBox ID="txtOpenid" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:TextBox ID="hidDescription" runat="server" />
    <asp:TextBox ID="hidModifyValue" runat="server" />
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
