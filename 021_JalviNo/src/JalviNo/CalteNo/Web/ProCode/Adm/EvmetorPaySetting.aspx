<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_EvmetorPaySetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtShopno" runat="server" />
    <asp:CheckBox ID="ckSpayFaceFirst" runat="server" OnCheckedChanged="ckSpayFaceFirst_CheckedChanged" AutoPostBack="True" />
    <asp:Button ID="btnGetShopno" runat="server" OnClick="btnGetShopno_Click" Text="btnGetShopno" />
    <asp:TextBox ID="txtPayName" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:TextBox ID="hidDescription" runat="server" />
    <asp:TextBox ID="hidModifyValue" runat="server" />
    <asp:TextBox ID="hidapply" runat="server" />
<script type="text/javascript">
    /* 获取商户号: the approved merchant's number and name, as the payment service gives them, fill their boxes. */
    function SettingOutMerchantShow(outMerchantId, shopName) {
        var no = _el('txtShopno'), name = _el('txtPayName');
        if (no) no.value = outMerchantId;
        if (name) name.value = shopName;
    }
</script>
</asp:Content>
