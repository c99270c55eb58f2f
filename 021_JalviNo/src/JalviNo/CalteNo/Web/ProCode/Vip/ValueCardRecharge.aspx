<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_ValueCardRecharge" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="btnAdd" />
    <asp:Button ID="btnAddSpec" runat="server" OnClick="btnAddSpec_Click" Text="btnAddSpec" />
    <asp:Button ID="btnAddSpecSend" runat="server" OnClick="btnAddSpecSend_Click" Text="btnAddSpecSend" />
    <asp:Button ID="btnCrtVip" runat="server" Text="btnCrtVip" />
    <asp:Button ID="btnDelSpec" runat="server" OnClick="btnDelSpec_Click" Text="btnDelSpec" />
    <asp:Button ID="btnDelSpecSend" runat="server" OnClick="btnDelSpecSend_Click" Text="btnDelSpecSend" />
    <asp:Button ID="btnPosCardPrint" runat="server" OnClick="btnPosCardPrint_Click" Text="btnPosCardPrint" />
    <asp:Button ID="btnPresent" runat="server" Text="btnPresent" />
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="btnQ" />
    <asp:Button ID="btnSelectPlan" runat="server" OnClick="btnSelectPlan_Click" Text="btnSelectPlan" />
    <asp:Button ID="btnSelectSpec" runat="server" OnClick="btnSelectSpec_Click" Text="btnSelectSpec" />
    <asp:Button ID="btnSelectSpecSend" runat="server" Text="btnSelectSpecSend" />
    <asp:Button ID="btnSpec" runat="server" Text="btnSpec" />
    <asp:Button ID="btnSpecSend" runat="server" Text="btnSpecSend" />
    <asp:Button ID="btnVipInfo" runat="server" Text="btnVipInfo" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="btnZero" />
    <asp:TextBox ID="card_id" runat="server" />
    <asp:TextBox ID="card_no" runat="server" />
    <asp:TextBox ID="card_status" runat="server" />
    <asp:TextBox ID="card_type" runat="server" />
    <asp:TextBox ID="cardid" runat="server" />
    <asp:CheckBox ID="chkIsSpecial" runat="server" OnCheckedChanged="chkIsSpecial_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkIsSpecialSend" runat="server" OnCheckedChanged="chkIsSpecialSend_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkLimitDate" runat="server" OnCheckedChanged="chkLimitDate_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkLimitDateSend" runat="server" OnCheckedChanged="chkLimitDateSend_CheckedChanged" AutoPostBack="True" />
    <asp:DropDownList ID="ddlPayType" runat="server" />
    <asp:DropDownList ID="ddlSaleItems" runat="server" OnSelectedIndexChanged="ddlSaleItems_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="ddlSaleItemsSend" runat="server" OnSelectedIndexChanged="ddlSaleItemsSend_SelectedIndexChanged" AutoPostBack="True" />
    <tc3:GridViewEx ID="gvSpec" runat="server" OnCellEdit="gvSpec_CellEdit"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvSpecSend" runat="server"></tc3:GridViewEx>
    <asp:TextBox ID="hidDelTypeNo" runat="server" />
    <asp:TextBox ID="hidDelTypeNoSend" runat="server" />
    <asp:TextBox ID="hidFlowId" runat="server" />
    <asp:TextBox ID="hidPrintModel" runat="server" />
    <asp:TextBox ID="hidSelectFlowId" runat="server" />
    <asp:TextBox ID="hidSelectPlanName" runat="server" />
    <asp:TextBox ID="hidSelectPlanNameSend" runat="server" />
    <asp:TextBox ID="hidSelectPlanNo" runat="server" />
    <asp:TextBox ID="hidSelectPlanNoSend" runat="server" />
    <asp:TextBox ID="hidTradeNo" runat="server" />
    <asp:TextBox ID="hidVipMakeBranch" runat="server" />
    <asp:TextBox ID="hideCardType" runat="server" />
    <asp:TextBox ID="mobile" runat="server" />
    <asp:TextBox ID="mobile_hidden" runat="server" />
    <asp:TextBox ID="now_acc_num" runat="server" />
    <asp:TextBox ID="pay_amt" runat="server" />
    <asp:TextBox ID="recharge_amt" runat="server" OnTextChanged="recharge_amt_TextChanged" AutoPostBack="True" />
    <asp:TextBox ID="residual_amt" runat="server" />
    <asp:HiddenField ID="txtAccFlag" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <uc:UCBaseCode ID="txtBranchSend" runat="server" />
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <uc:UCBaseCode ID="txtBrandSend" runat="server" />
    <uc:UCBaseCode ID="txtClass" runat="server" />
    <uc:UCBaseCode ID="txtClassSend" runat="server" />
    <asp:HiddenField ID="txtIgnoreCertBagValidate" runat="server" />
    <asp:HiddenField ID="txtIgnoreCertValidate" runat="server" />
    <uc:UCBaseCode ID="txtItem" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="txtItemSend" runat="server" />
    <uc:UCBaseCode ID="txtJici" runat="server" />
    <uc:UCBaseCode ID="txtJiciSend" runat="server" />
    <asp:TextBox ID="txtLimitBeginDate" runat="server" />
    <asp:TextBox ID="txtLimitBeginDateSend" runat="server" />
    <asp:TextBox ID="txtLimitEndDate" runat="server" />
    <asp:TextBox ID="txtLimitEndDateSend" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="txtPayRate" runat="server" />
    <asp:TextBox ID="txtPayRateSend" runat="server" />
    <uc:UCBaseCode ID="txtSaleman" runat="server" />
    <asp:HiddenField ID="txtSendAcc" runat="server" />
    <asp:TextBox ID="txtSendAmt" runat="server" />
    <asp:TextBox ID="txtSendAmtSpec" runat="server" />
    <asp:HiddenField ID="txtSendCert" runat="server" />
    <asp:HiddenField ID="txtSendCertAmt" runat="server" />
    <asp:HiddenField ID="txtSendCertBag" runat="server" />
    <asp:HiddenField ID="txtSendCertBagCnt" runat="server" />
    <asp:HiddenField ID="txtSendCertBagQty" runat="server" />
    <asp:HiddenField ID="txtSendCertCnt" runat="server" />
    <asp:HiddenField ID="txtSendCertQty" runat="server" />
    <asp:HiddenField ID="txtSendCnt" runat="server" />
    <asp:HiddenField ID="txtSendCntSpec" runat="server" />
    <asp:HiddenField ID="txtSendItems" runat="server" />
    <asp:HiddenField ID="txtSendJc" runat="server" />
    <asp:HiddenField ID="txtSendPlus" runat="server" />
    <asp:TextBox ID="txtYhMemo" runat="server" />
    <asp:HiddenField ID="txtvip_type" runat="server" />
    <asp:TextBox ID="use_num" runat="server" />
    <asp:TextBox ID="vip_name" runat="server" />
    <asp:TextBox ID="vip_name_hidden" runat="server" />
    <asp:TextBox ID="vip_tel" runat="server" />
    <asp:TextBox ID="vip_tel_hidden" runat="server" />
    <asp:Button ID="hidPayBack" runat="server" OnClick="hidPayBack_Click" Text="hidPayBack" />
    <asp:Button ID="btnSelectType" runat="server" OnClick="btnSelectType_Click" Text="btnSelectType" />
    <asp:Button ID="btnSelectTypeSpec" runat="server" OnClick="btnSelectTypeSpec_Click" Text="btnSelectTypeSpec" />
    <asp:Button ID="btnSelectTypeSpecSend" runat="server" OnClick="btnSelectTypeSpecSend_Click" Text="btnSelectTypeSpecSend" />
</form>
</body>
</html>
