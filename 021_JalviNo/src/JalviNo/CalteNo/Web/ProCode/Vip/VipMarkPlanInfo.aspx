<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkPlanInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="approve_date" runat="server" />
    <asp:TextBox ID="approve_oper" runat="server" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="btnBack" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:Button ID="btnForward" runat="server" OnClick="btnForward_Click" Text="btnForward" />
    <asp:Button ID="btnGiftCert" runat="server" Text="btnGiftCert" />
    <asp:Button ID="btnGiftStored" runat="server" Text="btnGiftStored" />
    <asp:CheckBox ID="ckBabyBirthDay" runat="server" OnCheckedChanged="ckBabyBirthDay_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckBabyGreaterThan" runat="server" OnCheckedChanged="ckBabyGreaterThan_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckBirthDay" runat="server" OnCheckedChanged="ckBirthDay_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckFirstSaleDay" runat="server" OnCheckedChanged="ckFirstSaleDay_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckIntegralGreat" runat="server" OnCheckedChanged="ckIntegralGreat_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckIntegralLess" runat="server" OnCheckedChanged="ckIntegralLess_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckLastSaleDay" runat="server" OnCheckedChanged="ckLastSaleDay_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckNotSaleDay" runat="server" OnCheckedChanged="ckNotSaleDay_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckRefVipGroup1" runat="server" OnCheckedChanged="ckRefVipGroup1_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckRegisterDay" runat="server" OnCheckedChanged="ckRegisterDay_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckSaleAmtGreatOrEqualTo" runat="server" OnCheckedChanged="ckSaleAmtGreatOrEqualTo_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckSaleAmtLessOrEqualTo" runat="server" OnCheckedChanged="ckSaleAmtLessOrEqualTo_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckSaleDay" runat="server" OnCheckedChanged="ckSaleDay_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckSaleItem" runat="server" OnCheckedChanged="ckSaleItem_CheckedChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropBabyBirthDayType" runat="server" OnSelectedIndexChanged="dropBabyBirthDayType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropBabySexType" runat="server" />
    <asp:DropDownList ID="dropBirthDayType" runat="server" OnSelectedIndexChanged="dropBirthDayType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropFirstSaleDayType" runat="server" OnSelectedIndexChanged="dropFirstSaleDayType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropItemClass" runat="server" OnSelectedIndexChanged="dropItemClass_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropItemClass_a" runat="server" OnSelectedIndexChanged="dropItemClass_a_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropItemClass_b" runat="server" OnSelectedIndexChanged="dropItemClass_b_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropItemClass_c" runat="server" OnSelectedIndexChanged="dropItemClass_c_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropItemClass_d" runat="server" OnSelectedIndexChanged="dropItemClass_d_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropLastSaleDayType" runat="server" OnSelectedIndexChanged="dropLastSaleDayType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropNotOrSaleItem" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropNotOrSaleItem_a" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_a_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropNotOrSaleItem_b" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_b_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropNotOrSaleItem_c" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_c_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropNotSaleDayType" runat="server" OnSelectedIndexChanged="dropNotSaleDayType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropPregType" runat="server" OnSelectedIndexChanged="dropPregType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropRegisterDayType" runat="server" OnSelectedIndexChanged="dropRegisterDayType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropSaleDayType" runat="server" OnSelectedIndexChanged="dropSaleDayType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropSectionBe" runat="server" OnSelectedIndexChanged="dropSectionBe_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="dropSectionOrDay" runat="server" OnSelectedIndexChanged="dropSectionOrDay_SelectedIndexChanged" AutoPostBack="True" />
    <div id="dv_baby_sect_a" runat="server"></div>
    <div id="dv_baby_sect_b" runat="server"></div>
    <div id="dv_ucBrand" runat="server"></div>
    <div id="dv_ucBrand_a" runat="server"></div>
    <div id="dv_ucBrand_b" runat="server"></div>
    <div id="dv_ucBrand_c" runat="server"></div>
    <div id="dv_ucBrand_d" runat="server"></div>
    <div id="dv_ucItemCls" runat="server"></div>
    <div id="dv_ucItemCls_a" runat="server"></div>
    <div id="dv_ucItemCls_b" runat="server"></div>
    <div id="dv_ucItemCls_c" runat="server"></div>
    <div id="dv_ucItemCls_d" runat="server"></div>
    <div id="dv_ucItemInfo" runat="server"></div>
    <div id="dv_ucItemInfo_a" runat="server"></div>
    <div id="dv_ucItemInfo_b" runat="server"></div>
    <div id="dv_ucItemInfo_c" runat="server"></div>
    <div id="dv_ucItemInfo_d" runat="server"></div>
    <input type="file" id="fileUploadItemNo" runat="server" />
    <tc3:GridViewEx ID="gvItemCls" runat="server" OnBind="gvItemCls_Bind"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind"></tc3:GridViewEx>
    <asp:HiddenField ID="hidGiftCertList" runat="server" />
    <asp:HiddenField ID="hidGiftStoredList" runat="server" />
    <asp:HiddenField ID="hidMkGroups" runat="server" />
    <asp:HiddenField ID="hidMkPlanInfo" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <asp:Label ID="labContentCount" runat="server"></asp:Label>
    <asp:CheckBox ID="market_birthday" runat="server" />
    <asp:CheckBox ID="market_custom" runat="server" />
    <asp:CheckBox ID="market_dormant" runat="server" />
    <asp:CheckBox ID="market_group" runat="server" />
    <asp:CheckBox ID="market_life" runat="server" />
    <asp:CheckBox ID="market_new" runat="server" />
    <asp:TextBox ID="oper_date" runat="server" />
    <asp:TextBox ID="oper_name" runat="server" />
    <asp:HiddenField ID="pageApproveFlag" runat="server" />
    <asp:HiddenField ID="pageCheckAllVip" runat="server" />
    <asp:HiddenField ID="pageOperType" runat="server" />
    <asp:HiddenField ID="pagePlanFlag" runat="server" />
    <asp:HiddenField ID="pagePlanNo" runat="server" />
    <asp:HiddenField ID="pageSaveFlag" runat="server" />
    <asp:HiddenField ID="pageSelectItem" runat="server" />
    <asp:HiddenField ID="pageSelectVip" runat="server" />
    <asp:HiddenField ID="pageTradeVersion" runat="server" />
    <asp:TextBox ID="plan_memo" runat="server" />
    <asp:TextBox ID="plan_name" runat="server" />
    <asp:TextBox ID="plan_no" runat="server" />
    <asp:RadioButton ID="rdo_gift_amt" runat="server" OnCheckedChanged="rdo_gift_amt_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdo_gift_cert" runat="server" OnCheckedChanged="rdo_gift_cert_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdo_gift_content" runat="server" OnCheckedChanged="rdo_gift_content_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdo_gift_item" runat="server" OnCheckedChanged="rdo_gift_item_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdo_gift_stored" runat="server" OnCheckedChanged="rdo_gift_stored_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="stop_date" runat="server" />
    <asp:TextBox ID="stop_man" runat="server" />
    <asp:HiddenField ID="tabsIndex" runat="server" />
    <asp:TextBox ID="txtBabyGreaterThan" runat="server" OnTextChanged="txtBabyGreaterThan_TextChanged" AutoPostBack="True" />
    <uc:UCOperDate ID="txtBeginAndEnd" runat="server" />
    <uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    <uc:UCBaseCode ID="txtCardId" runat="server" />
    <asp:DropDownList ID="txtCardStatus" runat="server" />
    <uc:UCBaseCode ID="txtCardTag" runat="server" />
    <uc:UCBaseCode ID="txtCardType" runat="server" />
    <asp:TextBox ID="txtGiftAmt" runat="server" />
    <asp:TextBox ID="txtGiftValidDayBegin" runat="server" />
    <asp:TextBox ID="txtGiftValidDayEnd" runat="server" />
    <asp:TextBox ID="txtInsert" runat="server" />
    <asp:TextBox ID="txtIntegralGreat" runat="server" />
    <asp:TextBox ID="txtIntegralLess" runat="server" />
    <asp:TextBox ID="txtItemSubNo" runat="server" />
    <asp:TextBox ID="txtNumBabyBirthDay" runat="server" />
    <asp:TextBox ID="txtNumBirthDay" runat="server" />
    <asp:TextBox ID="txtNumFirstSaleDay" runat="server" />
    <asp:TextBox ID="txtNumGiftValidDay" runat="server" />
    <asp:TextBox ID="txtNumLastSaleDay" runat="server" />
    <asp:TextBox ID="txtNumNotSaleDay" runat="server" />
    <asp:TextBox ID="txtNumRegisterDay" runat="server" />
    <asp:TextBox ID="txtNumSaleCnt" runat="server" />
    <asp:TextBox ID="txtNumSaleDay" runat="server" />
    <asp:TextBox ID="txtSaleAmtGreat" runat="server" />
    <asp:TextBox ID="txtSaleAmtLess" runat="server" />
    <uc:UCBaseCode ID="txtSaleMan" runat="server" />
    <asp:TextBox ID="txtSection_end" runat="server" />
    <asp:TextBox ID="txtSection_start" runat="server" />
    <asp:TextBox ID="txtSendContent" runat="server" OnTextChanged="txtSendContent_TextChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTimerType" runat="server" />
    <asp:TextBox ID="txtVipSumAmtBegin" runat="server" OnTextChanged="txtVipSumAmtBegin_TextChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtVipSumAmtEnd" runat="server" OnTextChanged="txtVipSumAmtEnd_TextChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtVipSumCntBegin" runat="server" OnTextChanged="txtVipSumCntBegin_TextChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtVipSumCntEnd" runat="server" OnTextChanged="txtVipSumCntEnd_TextChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtVipTel" runat="server" />
    <uc:UCOperDate ID="ucBeginAndEnd_BabyBirthDay" runat="server" />
    <uc:UCOperDate ID="ucBeginAndEnd_BirthDay" runat="server" />
    <uc:UCOperDate ID="ucBeginAndEnd_FirstSaleDay" runat="server" />
    <uc:UCOperDate ID="ucBeginAndEnd_LastSaleDay" runat="server" />
    <uc:UCOperDate ID="ucBeginAndEnd_NotSaleDay" runat="server" />
    <uc:UCOperDate ID="ucBeginAndEnd_RegisterDay" runat="server" />
    <uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" />
    <uc:UCBaseCode ID="ucBrand_a" runat="server" />
    <uc:UCBaseCode ID="ucBrand_b" runat="server" />
    <uc:UCBaseCode ID="ucBrand_c" runat="server" />
    <uc:UCBaseCode ID="ucBrand_d" runat="server" />
    <uc:UCBaseCode ID="ucGiftBrand" runat="server" />
    <uc:UCBaseCode ID="ucGiftItemCls" runat="server" />
    <uc:UCBaseCode ID="ucGiftItemNo" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="ucItemCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucItemCls_a" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucItemCls_b" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucItemCls_c" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucItemCls_d" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucItemInfo" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="ucItemInfo_a" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="ucItemInfo_b" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="ucItemInfo_c" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="ucItemInfo_d" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="ucbranchNo_FirstSaleDay" runat="server" UCBaseType="Branch" />
    <uc:UCBaseCode ID="ucbranchNo_LastSaleDay" runat="server" UCBaseType="Branch" />
    <asp:UpdatePanel ID="upBaseInfo" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upGift" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upMarkType" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upQuery" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upSearch" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upVipInfo" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="up_nav" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:UCBaseCode ID="vipGoup" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnVipQuery" runat="server" OnClick="btnVipQuery_Click" Text="btnVipQuery" />
    <asp:Button ID="btnItemQuery" runat="server" OnClick="btnItemQuery_Click" Text="btnItemQuery" />
    <asp:Button ID="btnExport" runat="server" OnClick="btnExport_Click" Text="btnExport" />
    <asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" Text="btnImport" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
</form>
</body>
</html>
