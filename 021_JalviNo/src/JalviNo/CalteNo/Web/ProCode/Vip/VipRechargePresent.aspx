<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargePresent" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div id="is_Show" runat="server"></div>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_ServerClick">btnModify</button>
    <button type="button" id="btnDelete" runat="server">btnDelete</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtBranchListSelect" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <div id="is_scroll" runat="server"></div>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" OnBind="gvVipRecharge_Bind" OnRowDataBound="gvVipRecharge_RowDataBound"></tc3:GridViewEx>
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="btnGetData" />
    <asp:HiddenField ID="HFlowID" runat="server" />
    <asp:TextBox ID="txtType" runat="server" />
    <asp:TextBox ID="txtRechargeAmt" runat="server" />
    <asp:TextBox ID="txtvip_type" runat="server" />
    <asp:TextBox ID="txtStartAmt" runat="server" />
    <asp:TextBox ID="txtVipTypeList" runat="server" />
    <asp:Button ID="btnVipType" runat="server" Text="btnVipType" />
    <asp:TextBox ID="txtBeginDate" runat="server" />
    <asp:TextBox ID="txtEndDate" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <uc:UCBaseCode ID="txtBranchList" runat="server" UCBaseType="Branch" />
    <asp:Button ID="btnSendMoney" runat="server" Text="btnSendMoney" />
    <asp:Button ID="btnSendAcc" runat="server" Text="btnSendAcc" />
    <asp:Button ID="btnSendCert" runat="server" Text="btnSendCert" />
    <asp:Button ID="btnSendGiftBag" runat="server" Text="btnSendGiftBag" />
    <asp:Button ID="btnSendItem" runat="server" Text="btnSendItem" />
    <asp:Button ID="btnSendJc" runat="server" Text="btnSendJc" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:TextBox ID="txtSendAmt" runat="server" />
    <div id="flCnt" runat="server"></div>
    <input type="text" id="txtSendCnt" runat="server" />
    <asp:DropDownList ID="accType" runat="server" />
    <input type="text" id="txtSendAcc" runat="server" />
    <uc:UCBaseCode ID="txtGiftCert" runat="server" />
    <input type="text" id="txtCertAmt" runat="server" />
    <input type="text" id="txtSendGift" runat="server" />
    <input type="text" id="txtSendGiftCnt" runat="server" />
    <uc:UCBaseCode ID="txtGiftCertBag" runat="server" />
    <input type="text" id="txtSendGiftBagPerQty" runat="server" />
    <input type="text" id="txtSendGiftBagCnt" runat="server" />
    <asp:TextBox ID="hidtxtItem" runat="server" />
    <asp:TextBox ID="hidSendItemCode" runat="server" />
    <tc3:GridViewEx ID="gvSendItemList" runat="server" OnRowDataBound="gvSendItemList_OnRowDataBound" OnCellEdit="gvSendItemList_CellEdit" OnBind="gvSendItemList_Bind"></tc3:GridViewEx>
    <asp:RadioButton ID="rdoDateRange" runat="server" />
    <asp:TextBox ID="txtSendIStartDate" runat="server" />
    <asp:TextBox ID="txtSendIEndDate" runat="server" />
    <asp:RadioButton ID="rdoDaysum" runat="server" />
    <asp:TextBox ID="hidSendJcCode" runat="server" />
    <tc3:GridViewEx ID="gvSendJcList" runat="server" OnRowDataBound="gvSendJcList_OnRowDataBound" OnCellEdit="gvSendJcList_CellEdit" OnBind="gvSendJcList_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnItemAdd" runat="server" OnClick="btnItemAdd_Click" Text="btnItemAdd" />
    <asp:Button ID="btnItemDel" runat="server" OnClick="btnItemDel_Click" Text="btnItemDel" />
</form>
</body>
</html>
