<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Stm_WareHouseSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:RadioButton ID="rdoPDorZCbyHeadY" runat="server" GroupName="rdoPDorZCbyHead" />
    <asp:RadioButton ID="rdoPDorZCbyHeadN" runat="server" GroupName="rdoPDorZCbyHead" />
    <asp:RadioButton ID="rdoYPLinkageY" runat="server" GroupName="rdoYPLinkage" />
    <asp:RadioButton ID="rdoYPLinkageN" runat="server" GroupName="rdoYPLinkage" />
    <asp:RadioButton ID="rdoStoreY" runat="server" GroupName="rdoStore" OnCheckedChanged="rdoStoreY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoStoreN" runat="server" GroupName="rdoStore" OnCheckedChanged="rdoStoreN_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoTips1" runat="server" GroupName="rdoTips" OnCheckedChanged="rdoTips1_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoTips2" runat="server" GroupName="rdoTips" OnCheckedChanged="rdoTips2_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxTips" runat="server" />
    <asp:RadioButton ID="rdoStockQueryY" runat="server" GroupName="rdoStockQuery" />
    <asp:RadioButton ID="rdoStockQueryN" runat="server" GroupName="rdoStockQuery" />
    <asp:RadioButton ID="rdoCHCheckQtyY" runat="server" GroupName="rdoCHCheckQty" />
    <asp:RadioButton ID="rdoCHCheckQtyN" runat="server" GroupName="rdoCHCheckQty" />
    <asp:RadioButton ID="rdoRtCostPriceY" runat="server" GroupName="rdoRtCostPrice" />
    <asp:RadioButton ID="rdoRtCostPriceN" runat="server" GroupName="rdoRtCostPrice" />
    <asp:TextBox ID="txtCostInPriceTimes" runat="server" />
    <asp:RadioButton ID="rdoCRQtyY" runat="server" GroupName="rdoCRQty" />
    <asp:RadioButton ID="rdoCRQtyN" runat="server" GroupName="rdoCRQty" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
