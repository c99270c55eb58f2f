<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="思迅Pay" Inherits="ProCode_Adm_EvmetorPaySetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>思迅Pay</h3>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>思迅Pay商户号：<asp:TextBox ID="txtShopno" runat="server" /></div>
    <asp:CheckBox ID="ckSpayFaceFirst" runat="server" OnCheckedChanged="ckSpayFaceFirst_CheckedChanged" AutoPostBack="True" Text="是否优先启用思迅pay刷脸" />
    <asp:Button ID="btnGetShopno" runat="server" OnClick="btnGetShopno_Click" Text="获取商户号" />
    <div>思迅Pay商户名称：<asp:TextBox ID="txtPayName" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" OnClientClick="return CheckShop();" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
    <asp:TextBox ID="hidapply" runat="server" Style="display: none" />
<script type="text/javascript">
    /* 获取商户号: the approved merchant's number and name, as the payment service gives them, fill their boxes. */
    function SettingOutMerchantShow(outMerchantId, shopName) {
        var no = _el('txtShopno'), name = _el('txtPayName');
        if (no) no.value = outMerchantId;
        if (name) name.value = shopName;
    }
    /* 保存: a typed merchant number is looked up with the payment service first: one it does not know is not saved,
       the name it gives fills the name box. */
    function CheckShop() {
        var no = trim(_el('txtShopno').value);
        if (no == '') return true;
        var name = ProCode_Adm_EvmetorPaySetting.CheckShopNo(no).value;
        if (name == '') { alert('思迅Pay商户号不存在，请重新输入！'); return false; }
        if (name != 'ok') _el('txtPayName').value = name;
        return true;
    }
</script>
</asp:Content>
