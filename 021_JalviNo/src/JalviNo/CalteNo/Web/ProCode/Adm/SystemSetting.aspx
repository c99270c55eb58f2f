<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_SystemSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlbussnise_type" runat="server" />
    <asp:RadioButton ID="rdoEvmetorOnlineY" runat="server" />
    <asp:RadioButton ID="rdoEvmetorOnlineN" runat="server" />
    <asp:RadioButton ID="rdoAdmNoMsgY" runat="server" />
    <asp:RadioButton ID="rdoAdmNoMsgN" runat="server" />
    <asp:RadioButton ID="rdoAdmNoSheetY" runat="server" />
    <asp:RadioButton ID="rdoAdmNoSheetN" runat="server" />
    <asp:RadioButton ID="rdoGrantY" runat="server" />
    <asp:RadioButton ID="rdoGrantN" runat="server" />
    <asp:RadioButton ID="rdoBatchY" runat="server" />
    <asp:RadioButton ID="rdoBatchN" runat="server" />
    <asp:RadioButton ID="rdoSheetFirstValibaleBatchY" runat="server" />
    <asp:RadioButton ID="rdoSheetFirstValibaleBatchN" runat="server" />
    <asp:RadioButton ID="rdoNoBatchInputDateY" runat="server" />
    <asp:RadioButton ID="rdoNoBatchInputDateN" runat="server" />
    <asp:RadioButton ID="rdoBrandNoY" runat="server" />
    <asp:RadioButton ID="rdoBrandNoN" runat="server" />
    <asp:RadioButton ID="rdoMonthSettleY" runat="server" />
    <asp:RadioButton ID="rdoMonthSettleN" runat="server" />
    <asp:RadioButton ID="rdoDPY" runat="server" />
    <asp:RadioButton ID="rdoDPN" runat="server" />
    <asp:RadioButton ID="rdoCDY" runat="server" />
    <asp:RadioButton ID="rdoCDN" runat="server" />
    <table><tr id="OpenSizeColor" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoOpenSizeColorY" runat="server" />
    <asp:RadioButton ID="rdoOpenSizeColorN" runat="server" />
    <asp:RadioButton ID="rdoFeatureYearSeasonY" runat="server" />
    <asp:RadioButton ID="rdoFeatureYearSeasonN" runat="server" />
    <asp:RadioButton ID="rdoSaleManManageY" runat="server" />
    <asp:RadioButton ID="rdoSaleManManageN" runat="server" />
    <asp:RadioButton ID="rdoJMZBHCY" runat="server" />
    <asp:RadioButton ID="rdoJMZBHCN" runat="server" />
    <asp:TextBox ID="txtSheetDate" runat="server" />
    <asp:TextBox ID="txtReportDate" runat="server" />
    <asp:TextBox ID="txtPageSize" runat="server" />
    <asp:RadioButton ID="rdoItemExactMatchY" runat="server" />
    <asp:RadioButton ID="rdoItemExactMatchN" runat="server" />
    <asp:CheckBox ID="cbxShowItemNo" runat="server" />
    <asp:TextBox ID="txtWidthItemNo" runat="server" />
    <asp:CheckBox ID="cbxShowItemSubNo" runat="server" />
    <asp:TextBox ID="txtWidthItemSubNo" runat="server" />
    <asp:CheckBox ID="cbxShowItemName" runat="server" />
    <asp:TextBox ID="txtWidthItemName" runat="server" />
    <asp:CheckBox ID="cbxShowItemSize" runat="server" />
    <asp:TextBox ID="txtWidthItemSize" runat="server" />
    <asp:RadioButton ID="rdoForceLoginY" runat="server" />
    <asp:RadioButton ID="rdoForceLoginN" runat="server" />
    <asp:RadioButton ID="rdoForcePosLoginY" runat="server" />
    <asp:RadioButton ID="rdoForcePosLoginN" runat="server" />
    <asp:RadioButton ID="rdoMobleIsBillY" runat="server" />
    <asp:RadioButton ID="rdoMobleIsBillN" runat="server" />
    <asp:RadioButton ID="rdoMobleIsSpecY" runat="server" />
    <asp:RadioButton ID="rdoMobleIsSpecN" runat="server" />
    <asp:RadioButton ID="rdoServiceFeeY" runat="server" />
    <asp:RadioButton ID="rdoServiceFeeN" runat="server" />
    <asp:RadioButton ID="rdoRptExportSyncY" runat="server" />
    <asp:RadioButton ID="rdoRptExportSyncN" runat="server" />
    <asp:RadioButton ID="rdoCreateBranchAyncY" runat="server" />
    <asp:RadioButton ID="rdoCreateBranchAyncN" runat="server" />
    <asp:RadioButton ID="rdoDXMode1" runat="server" />
    <asp:RadioButton ID="rdoDXMode2" runat="server" />
    <asp:RadioButton ID="rdoDXMode3" runat="server" />
    <asp:RadioButton ID="rdoDateUploadY" runat="server" />
    <asp:RadioButton ID="rdoDateUploadN" runat="server" />
    <asp:RadioButton ID="rdoZfb1" runat="server" OnCheckedChanged="rdoZfb1_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoZfb2" runat="server" />
    <asp:CheckBox ID="UseAliPayAuthorization" runat="server" />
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
    <asp:TextBox ID="txtWAPI" runat="server" />
    <asp:TextBox ID="txtWAddr" runat="server" />
    <asp:TextBox ID="txtDay" runat="server" />
    <table><tr id="trWeekType" runat="server"><td></td></tr></table>
    <asp:DropDownList ID="ddlWeekType" runat="server" />
    <asp:DropDownList ID="ddlDateFormt" runat="server" />
    <asp:DropDownList ID="ddlPriceFormt" runat="server" />
    <asp:DropDownList ID="ddlMoneyFormt" runat="server" />
    <asp:DropDownList ID="ddlNumFormt" runat="server" />
    <asp:DropDownList ID="ddlRateFormt" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
