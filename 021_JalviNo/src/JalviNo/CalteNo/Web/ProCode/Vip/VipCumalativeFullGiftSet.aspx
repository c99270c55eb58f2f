<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipCumalativeFullGiftSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="HIsClose" runat="server" />
    <asp:RadioButton ID="rdoItem" runat="server" />
    <asp:RadioButton ID="rdoBrand" runat="server" />
    <asp:RadioButton ID="rdoCls" runat="server" />
    <asp:TextBox ID="txtPlanNo" runat="server" />
    <asp:TextBox ID="txtOperName" runat="server" />
    <asp:TextBox ID="txtOperDate" runat="server" />
    <asp:TextBox ID="txtBuyQty" runat="server" />
    <asp:TextBox ID="txtGiftQty" runat="server" />
    <asp:TextBox ID="txtConfirmName" runat="server" />
    <uc:UCCalendar ID="txtBeginAndEnd" runat="server" />
    <asp:TextBox ID="txtConfirmDate" runat="server" />
    <uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" />
    <asp:TextBox ID="txtStopName" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="txtStopDate" runat="server" />
    <asp:TextBox ID="txtBranchList" runat="server" />
    <asp:Button ID="btnNO" runat="server" Text="btnNO" />
    <uc:UCBaseCode ID="txtPlusNo" runat="server" />
    <asp:Image ID="Image4" runat="server" />
    <asp:ImageButton ID="ImgGridMore" runat="server" />
    <asp:Button ID="ImgGridInsert" runat="server" Text="ImgGridInsert" />
    <asp:Button ID="ImgGridDelete" runat="server" Text="ImgGridDelete" />
    <asp:Image ID="Image1" runat="server" />
    <asp:ImageButton ID="ImgGridMoreSend" runat="server" />
    <asp:Button ID="ImgGridInsertSend" runat="server" Text="ImgGridInsertSend" />
    <asp:Button ID="ImgGridDeleteSend" runat="server" Text="ImgGridDeleteSend" />
    <tc3:GridViewEx ID="gvList" runat="server" OnCellEdit="gvList_CellEdit"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvListSend" runat="server" OnCellEdit="gvListSend_CellEdit"></tc3:GridViewEx>
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnSelectRow" runat="server" Text="btnSelectRow" />
    <asp:Button ID="hidbtnSelects" runat="server" OnClick="hidbtnSelects_Click" Text="hidbtnSelects" />
    <asp:Button ID="hidbtnResetDetail" runat="server" OnClick="hidbtnResetDetail_Click" Text="hidbtnResetDetail" />
    <asp:Button ID="btnCloseSave" runat="server" Text="btnCloseSave" />
    <asp:TextBox ID="hidtxtSelects" runat="server" />
    <asp:TextBox ID="hidtxtSelectsRowID" runat="server" />
    <asp:TextBox ID="hidtxtSelectsGvlistRowID" runat="server" />
    <asp:TextBox ID="hidtxtRuleNo" runat="server" />
    <asp:TextBox ID="hidtxtRangeFlag" runat="server" />
    <asp:TextBox ID="hidtxtIsModeChange" runat="server" />
    <asp:TextBox ID="hidCurrentPage" runat="server" />
    <asp:TextBox ID="hidRightToUpdate" runat="server" />
    <asp:TextBox ID="hidDetailDataChange" runat="server" />
    <asp:TextBox ID="hidDetailDataExist" runat="server" />
    <asp:TextBox ID="hidBranchNoList" runat="server" />
    <asp:TextBox ID="hidCurMode" runat="server" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" />
    <asp:TextBox ID="hidCurrSelectedRowId" runat="server" />
    <asp:TextBox ID="hidCurrSelectedSendRowId" runat="server" />
    <asp:TextBox ID="hidCurrSelectedbrandRowId" runat="server" />
    <asp:TextBox ID="hidCurrSelectedBClsRowId" runat="server" />
    <asp:TextBox ID="hidSelectItemOrSend" runat="server" />
    <asp:TextBox ID="hidSelectBrandOrCls" runat="server" />
    <asp:TextBox ID="hidIsSave" runat="server" />
    <asp:Button ID="btnRowAdd" runat="server" OnClick="btnRowAdd_Click" Text="btnRowAdd" />
    <asp:Button ID="btnRowDelete" runat="server" OnClick="btnRowDelete_Click" Text="btnRowDelete" />
</form>
</body>
</html>
