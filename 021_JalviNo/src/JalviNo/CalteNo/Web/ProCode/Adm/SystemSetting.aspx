<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_SystemSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:DropDownList ID="ddlbussnise_type" runat="server">
        <asp:ListItem Value="0" Text="母婴" />
        <asp:ListItem Value="1" Text="商超" />
        <asp:ListItem Value="2" Text="美业" />
    </asp:DropDownList>
    <asp:RadioButton ID="rdoEvmetorOnlineY" runat="server" GroupName="rdoEvmetorOnline" />
    <asp:RadioButton ID="rdoEvmetorOnlineN" runat="server" GroupName="rdoEvmetorOnline" />
    <asp:RadioButton ID="rdoAdmNoMsgY" runat="server" GroupName="rdoAdmNoMsg" />
    <asp:RadioButton ID="rdoAdmNoMsgN" runat="server" GroupName="rdoAdmNoMsg" />
    <asp:RadioButton ID="rdoAdmNoSheetY" runat="server" GroupName="rdoAdmNoSheet" />
    <asp:RadioButton ID="rdoAdmNoSheetN" runat="server" GroupName="rdoAdmNoSheet" />
    <asp:RadioButton ID="rdoGrantY" runat="server" GroupName="rdoGrant" />
    <asp:RadioButton ID="rdoGrantN" runat="server" GroupName="rdoGrant" />
    <asp:RadioButton ID="rdoBatchY" runat="server" GroupName="rdoBatch" />
    <asp:RadioButton ID="rdoBatchN" runat="server" GroupName="rdoBatch" />
    <asp:RadioButton ID="rdoSheetFirstValibaleBatchY" runat="server" GroupName="rdoSheetFirstValibaleBatch" />
    <asp:RadioButton ID="rdoSheetFirstValibaleBatchN" runat="server" GroupName="rdoSheetFirstValibaleBatch" />
    <asp:RadioButton ID="rdoNoBatchInputDateY" runat="server" GroupName="rdoNoBatchInputDate" />
    <asp:RadioButton ID="rdoNoBatchInputDateN" runat="server" GroupName="rdoNoBatchInputDate" />
    <asp:RadioButton ID="rdoBrandNoY" runat="server" GroupName="rdoBrandNo" />
    <asp:RadioButton ID="rdoBrandNoN" runat="server" GroupName="rdoBrandNo" />
    <asp:RadioButton ID="rdoMonthSettleY" runat="server" GroupName="rdoMonthSettle" />
    <asp:RadioButton ID="rdoMonthSettleN" runat="server" GroupName="rdoMonthSettle" />
    <asp:RadioButton ID="rdoDPY" runat="server" GroupName="rdoDP" />
    <asp:RadioButton ID="rdoDPN" runat="server" GroupName="rdoDP" />
    <asp:RadioButton ID="rdoCDY" runat="server" GroupName="rdoCD" />
    <asp:RadioButton ID="rdoCDN" runat="server" GroupName="rdoCD" />
    <table><tr id="OpenSizeColor" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoOpenSizeColorY" runat="server" GroupName="rdoOpenSizeColor" />
    <asp:RadioButton ID="rdoOpenSizeColorN" runat="server" GroupName="rdoOpenSizeColor" />
    <asp:RadioButton ID="rdoFeatureYearSeasonY" runat="server" GroupName="rdoFeatureYearSeason" />
    <asp:RadioButton ID="rdoFeatureYearSeasonN" runat="server" GroupName="rdoFeatureYearSeason" />
    <asp:RadioButton ID="rdoSaleManManageY" runat="server" GroupName="rdoSaleManManage" />
    <asp:RadioButton ID="rdoSaleManManageN" runat="server" GroupName="rdoSaleManManage" />
    <asp:RadioButton ID="rdoJMZBHCY" runat="server" GroupName="rdoJMZBHC" />
    <asp:RadioButton ID="rdoJMZBHCN" runat="server" GroupName="rdoJMZBHC" />
    <asp:TextBox ID="txtSheetDate" runat="server" />
    <asp:TextBox ID="txtReportDate" runat="server" />
    <asp:TextBox ID="txtPageSize" runat="server" />
    <asp:RadioButton ID="rdoItemExactMatchY" runat="server" GroupName="rdoItemExactMatch" />
    <asp:RadioButton ID="rdoItemExactMatchN" runat="server" GroupName="rdoItemExactMatch" />
    <asp:CheckBox ID="cbxShowItemNo" runat="server" />
    <asp:TextBox ID="txtWidthItemNo" runat="server" />
    <asp:CheckBox ID="cbxShowItemSubNo" runat="server" />
    <asp:TextBox ID="txtWidthItemSubNo" runat="server" />
    <asp:CheckBox ID="cbxShowItemName" runat="server" />
    <asp:TextBox ID="txtWidthItemName" runat="server" />
    <asp:CheckBox ID="cbxShowItemSize" runat="server" />
    <asp:TextBox ID="txtWidthItemSize" runat="server" />
    <asp:RadioButton ID="rdoForceLoginY" runat="server" GroupName="rdoForceLogin" />
    <asp:RadioButton ID="rdoForceLoginN" runat="server" GroupName="rdoForceLogin" />
    <asp:RadioButton ID="rdoForcePosLoginY" runat="server" GroupName="rdoForcePosLogin" />
    <asp:RadioButton ID="rdoForcePosLoginN" runat="server" GroupName="rdoForcePosLogin" />
    <asp:RadioButton ID="rdoMobleIsBillY" runat="server" GroupName="rdoMobleIsBill" />
    <asp:RadioButton ID="rdoMobleIsBillN" runat="server" GroupName="rdoMobleIsBill" />
    <asp:RadioButton ID="rdoMobleIsSpecY" runat="server" GroupName="rdoMobleIsSpec" />
    <asp:RadioButton ID="rdoMobleIsSpecN" runat="server" GroupName="rdoMobleIsSpec" />
    <asp:RadioButton ID="rdoServiceFeeY" runat="server" GroupName="rdoServiceFee" />
    <asp:RadioButton ID="rdoServiceFeeN" runat="server" GroupName="rdoServiceFee" />
    <asp:RadioButton ID="rdoRptExportSyncY" runat="server" GroupName="rdoRptExportSync" />
    <asp:RadioButton ID="rdoRptExportSyncN" runat="server" GroupName="rdoRptExportSync" />
    <asp:RadioButton ID="rdoCreateBranchAyncY" runat="server" GroupName="rdoCreateBranchAync" />
    <asp:RadioButton ID="rdoCreateBranchAyncN" runat="server" GroupName="rdoCreateBranchAync" />
    <asp:RadioButton ID="rdoDXMode1" runat="server" />
    <asp:RadioButton ID="rdoDXMode2" runat="server" />
    <asp:RadioButton ID="rdoDXMode3" runat="server" />
    <asp:RadioButton ID="rdoDateUploadY" runat="server" GroupName="rdoDateUpload" />
    <asp:RadioButton ID="rdoDateUploadN" runat="server" GroupName="rdoDateUpload" />
    <asp:RadioButton ID="rdoZfb1" runat="server" GroupName="rdoZfb" OnCheckedChanged="rdoZfb1_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoZfb2" runat="server" GroupName="rdoZfb" />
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
</asp:Content>
