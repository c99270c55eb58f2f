<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Vip_SaveCardSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
<div id="divQuery">
    <asp:TextBox ID="hidNO1" runat="server" />
    <asp:RadioButton ID="rdo1" runat="server" />
    <asp:RadioButton ID="rdo1_2" runat="server" />
    <asp:RadioButton ID="rdoSaveAmtEqualY" runat="server" GroupName="rdoSaveAmtEqual" />
    <asp:RadioButton ID="rdoSaveAmtEqualN" runat="server" GroupName="rdoSaveAmtEqual" />
    <asp:RadioButton ID="rdoVip2SavAmtByAccMultipleOn" runat="server" />
    <asp:RadioButton ID="rdoVip2SavAmtByAccMultipleOff" runat="server" />
    <asp:TextBox ID="txtScore" runat="server" />
    <asp:TextBox ID="txtSavValue" runat="server" />
    <asp:Button ID="btnAdd1" runat="server" Text="btnAdd1" />
    <asp:Button ID="btnDel1" runat="server" Text="btnDel1" />
    <div id="mydiv1" runat="server"></div>
    <div id="divGv1"><tc3:GridViewEx ID="gv1" runat="server"></tc3:GridViewEx></div>
    <asp:TextBox ID="txtSavLimitAmt" runat="server" />
    <asp:TextBox ID="txtSavingGrantAmt" runat="server" />
    <asp:TextBox ID="txtVipSaveTopLimit" runat="server" />
    <asp:TextBox ID="txtVipSaveAmtTopLimit" runat="server" />
    <asp:TextBox ID="txtVipLowerAmtLimit" runat="server" />
    <asp:TextBox ID="txtVipRatioAmtTopLimit" runat="server" />
    <asp:RadioButton ID="rdoCardTKZFY" runat="server" GroupName="rdoCardTKZF" />
    <asp:RadioButton ID="rdoCardTKZFN" runat="server" GroupName="rdoCardTKZF" />
    <asp:TextBox ID="txtDayLimit" runat="server" />
    <asp:TextBox ID="txtMonthLimit" runat="server" />
    <asp:TextBox ID="txtReBateNum" runat="server" />
    <asp:RadioButton ID="rdoModifyPresentSpecY" runat="server" GroupName="rdoModifyPresentSpec" />
    <asp:RadioButton ID="rdoModifyPresentSpecN" runat="server" GroupName="rdoModifyPresentSpec" />
    <asp:RadioButton ID="rdoSpecPayY" runat="server" GroupName="rdoSpecPay" />
    <asp:RadioButton ID="rdoSpecPayN" runat="server" GroupName="rdoSpecPay" />
    <table><tr id="Discount" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoDiscountY" runat="server" GroupName="rdoDiscount" OnCheckedChanged="rdoDiscountY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoDiscountN" runat="server" GroupName="rdoDiscount" OnCheckedChanged="rdoDiscountN_CheckedChanged" AutoPostBack="True" />
    <table><tr id="DiscountTips" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoDisTips1" runat="server" />
    <asp:RadioButton ID="rdoDisTips2" runat="server" />
    <asp:RadioButton ID="rdoVipSavBranch" runat="server" />
    <asp:RadioButton ID="rdoVipSavBranch_2" runat="server" />
    <asp:RadioButton ID="rdo2" runat="server" />
    <asp:RadioButton ID="rdo2_2" runat="server" />
    <asp:RadioButton ID="rdo3" runat="server" />
    <asp:RadioButton ID="rdo3_2" runat="server" />
    <asp:RadioButton ID="rdoPosSavPrnAmtY" runat="server" GroupName="rdoPosSavPrnAmt" />
    <asp:RadioButton ID="rdoPosSavPrnAmtN" runat="server" GroupName="rdoPosSavPrnAmt" />
    <asp:RadioButton ID="rdoPosSpecSavPrnAmtY" runat="server" GroupName="rdoPosSpecSavPrnAmt" />
    <asp:RadioButton ID="rdoPosSpecSavPrnAmtN" runat="server" GroupName="rdoPosSpecSavPrnAmt" />
    <asp:TextBox ID="txtSavPrintNum" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="btnAdd" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="btnDel" />
</div>
</asp:Content>
