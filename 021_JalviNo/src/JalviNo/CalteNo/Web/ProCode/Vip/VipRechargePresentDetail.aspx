<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargePresentDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Button ID="btnSelectType" runat="server" OnClick="btnSelectType_Click" Text="btnSelectType" />
    <asp:TextBox ID="hidSelectPlanNo" runat="server" />
    <asp:TextBox ID="hidtxtType" runat="server" />
    <asp:TextBox ID="hidtxtFlowID" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="txtStartAmt" runat="server" />
    <asp:TextBox ID="txtVipTypeList" runat="server" />
    <asp:Button ID="btnVipType" runat="server" Text="btnVipType" />
    <asp:TextBox ID="txtBeginDate" runat="server" />
    <asp:TextBox ID="txtEndDate" runat="server" />
    <asp:TextBox ID="txtBranchList" runat="server" />
    <asp:Button ID="btnSendMoney" runat="server" Text="btnSendMoney" />
    <asp:Button ID="btnSendMoneySpec" runat="server" Text="btnSendMoneySpec" />
    <asp:Button ID="btnSendAcc" runat="server" Text="btnSendAcc" />
    <asp:Button ID="btnSendCert" runat="server" Text="btnSendCert" />
    <asp:Button ID="btnSendGiftBag" runat="server" Text="btnSendGiftBag" />
    <asp:Button ID="btnSendItem" runat="server" Text="btnSendItem" />
    <asp:Button ID="btnSendJc" runat="server" Text="btnSendJc" />
    <asp:Button ID="btnSendPlus" runat="server" Text="btnSendPlus" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:TextBox ID="txtSendAmt" runat="server" />
    <div id="flCnt" runat="server"></div>
    <input type="text" id="txtSendCnt" runat="server" />
    <asp:TextBox ID="txtSendAmtSpec" runat="server" />
    <div id="Label1" runat="server"></div>
    <input type="text" id="txtSendCntSpec" runat="server" />
    <asp:DropDownList ID="ddlSaleItems" runat="server" OnSelectedIndexChanged="ddlSaleItems_SelectedIndexChanged" AutoPostBack="True" />
    <uc:UCBaseCode ID="txtClass" runat="server" />
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <uc:UCBaseCode ID="txtItem" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="txtJici" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtPayRate" runat="server" />
    <asp:Button ID="btnSelectSpec" runat="server" OnClick="btnSelectSpec_Click" Text="btnSelectSpec" />
    <asp:TextBox ID="txtSpecName" runat="server" />
    <asp:Button ID="btnAddSpec" runat="server" OnClick="btnAddSpec_Click" Text="btnAddSpec" />
    <asp:Button ID="btnDelSpec" runat="server" OnClick="btnDelSpec_Click" Text="btnDelSpec" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvSpec" runat="server" OnCellEdit="gvSpec_CellEdit"></tc3:GridViewEx>
    <asp:TextBox ID="hidDelTypeNo" runat="server" />
    <asp:DropDownList ID="accType" runat="server" />
    <input type="text" id="txtSendAcc" runat="server" />
    <uc:UCBaseCode ID="txtGiftCert" runat="server" />
    <input type="text" id="txtCertAmt" runat="server" />
    <input type="text" id="txtSendGift" runat="server" />
    <input type="text" id="txtSendGiftCnt" runat="server" />
    <uc:UCBaseCode ID="txtGiftCertBag" runat="server" />
    <input type="text" id="txtSendGiftBagPerQty" runat="server" />
    <input type="text" id="txtSendGiftBagCnt" runat="server" />
    <asp:Button ID="btnItemAdd" runat="server" OnClick="btnItemAdd_Click" Text="btnItemAdd" />
    <asp:Button ID="btnItemDel" runat="server" OnClick="btnItemDel_Click" Text="btnItemDel" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidtxtItem" runat="server" />
    <asp:Button ID="hidbtnItem" runat="server" OnClick="hidbtnItem_Click" Text="hidbtnItem" />
    <asp:TextBox ID="hidSendItemCode" runat="server" />
    <tc3:GridViewEx ID="gvSendItemList" runat="server" OnRowDataBound="gvSendItemList_OnRowDataBound" OnCellEdit="gvSendItemList_CellEdit" OnBind="gvSendItemList_Bind"></tc3:GridViewEx>
    <asp:RadioButton ID="rdoDateRange" runat="server" />
    <asp:TextBox ID="txtSendIStartDate" runat="server" />
    <asp:TextBox ID="txtSendIEndDate" runat="server" />
    <asp:RadioButton ID="rdoDaysum" runat="server" />
    <asp:TextBox ID="txtSendIDaysum" runat="server" />
    <asp:Button ID="btnJcAdd" runat="server" OnClick="btnJcAdd_Click" Text="btnJcAdd" />
    <asp:Button ID="btnJcDel" runat="server" OnClick="btnJcDel_Click" Text="btnJcDel" />
    <asp:TextBox ID="hidSendJcCode" runat="server" />
    <asp:TextBox ID="hidtxtJc" runat="server" />
    <asp:Button ID="hidbtnJc" runat="server" OnClick="hidbtnJc_Click" Text="hidbtnJc" />
    <tc3:GridViewEx ID="gvSendJcList" runat="server" OnRowDataBound="gvSendJcList_OnRowDataBound" OnCellEdit="gvSendJcList_CellEdit" OnBind="gvSendJcList_Bind"></tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:UCBaseCode ID="txtPlusSelect" runat="server" />
    <asp:Button ID="btnPlusAddHidden" runat="server" Text="btnPlusAddHidden" />
    <asp:TextBox ID="txtPlusSelectCode" runat="server" />
    <asp:Button ID="btnPlusAdd" runat="server" OnClick="btnPlusAdd_Click" Text="btnPlusAdd" />
    <asp:Button ID="btnPlusDel" runat="server" OnClick="btnPlusDel_Click" Text="btnPlusDel" />
    <asp:UpdatePanel ID="UpdatePanel4" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvSendPlusList" runat="server" OnBind="gvSendPlusList_Bind"></tc3:GridViewEx>
    <input type="checkbox" id="chk_ShowWXFlag" runat="server" />
    <input type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click" />
</form>
</body>
</html>
