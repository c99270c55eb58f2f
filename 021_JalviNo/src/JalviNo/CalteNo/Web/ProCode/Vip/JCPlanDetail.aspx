<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_JCPlanDetail" %>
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
    <asp:TextBox ID="txtplan_no" runat="server" />
    <asp:DropDownList ID="ddlServerId" runat="server" />
    <asp:TextBox ID="comsum_amt" runat="server" />
    <asp:TextBox ID="txtplan_name" runat="server" />
    <asp:DropDownList ID="Ddljcstoredflag_option" runat="server" />
    <asp:TextBox ID="cost_amt" runat="server" />
    <asp:DropDownList ID="ddljctype_option" runat="server" />
    <asp:TextBox ID="txtcomsum_count" runat="server" />
    <asp:TextBox ID="single_cost_amt" runat="server" />
    <asp:DropDownList ID="txtplan_flag" runat="server" />
    <asp:TextBox ID="limit_use_day" runat="server" />
    <asp:TextBox ID="send_count" runat="server" />
    <div id="tdBeginFlagTxt" runat="server"></div>
    <div id="tdBeginFlag" runat="server"></div>
    <asp:CheckBox ID="ckBeginFlag" runat="server" />
    <asp:TextBox ID="limit_use_month" runat="server" />
    <asp:CheckBox ID="send_flag" runat="server" />
    <asp:TextBox ID="ddlValidDays" runat="server" />
    <asp:DropDownList ID="ddl_bonus" runat="server" OnSelectedIndexChanged="ddl_bonus_SelectedIndexChanged" AutoPostBack="True" />
    <asp:Label ID="lblOperName" runat="server"></asp:Label>
    <uc:UCCalendar ID="txtBeginDateALL" runat="server" />
    <table><tr><td id="lblBonusType" runat="server"></td></tr></table>
    <asp:TextBox ID="bonus_value" runat="server" />
    <asp:Label ID="lblOperDate" runat="server"></asp:Label>
    <uc:UCCalendar ID="txtEndDateALL" runat="server" />
    <asp:DropDownList ID="dpfm_type" runat="server" />
    <asp:Label ID="lblLastOperName" runat="server"></asp:Label>
    <asp:CheckBox ID="chkTY" runat="server" />
    <asp:TextBox ID="return_rate" runat="server" />
    <asp:Label ID="lblLastOperDate" runat="server"></asp:Label>
    <asp:DropDownList ID="dropIsSyncOnLine" runat="server" />
    <uc:UCBaseCode ID="txtGiftPackage" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:Button ID="btnBranch" runat="server" Text="btnBranch" />
    <asp:Button ID="btnItem" runat="server" Text="btnItem" />
    <asp:Button ID="btnItemPro" runat="server" Text="btnItemPro" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:CheckBox ID="chkLimitSendBranch" runat="server" />
    <asp:Button ID="btnSBDelete" runat="server" OnClick="btnSBDelete_Click" Text="btnSBDelete" />
    <asp:CheckBox ID="chkLimitUseBranch" runat="server" />
    <asp:Button ID="btnUBDelete" runat="server" OnClick="btnUBDelete_Click" Text="btnUBDelete" />
    <tc3:GridViewEx ID="gvSBList" runat="server" OnBind="gvSBList_Bind"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvUBList" runat="server" OnBind="gvUBList_Bind"></tc3:GridViewEx>
    <asp:Button ID="ImgGridMoreBrand" runat="server" Text="ImgGridMoreBrand" />
    <asp:Button ID="ImgGridBrandDelete" runat="server" Text="ImgGridBrandDelete" />
    <tc3:GridViewEx ID="gvStandard" runat="server" OnCellEdit="gvStandard_CellEdit" OnBind="gvStandard_Bind"></tc3:GridViewEx>
    <asp:Button ID="ImgGridMoreBrandPro" runat="server" Text="ImgGridMoreBrandPro" />
    <asp:Button ID="ImgGridBrandDeletePro" runat="server" Text="ImgGridBrandDeletePro" />
    <tc3:GridViewEx ID="gvItemPro" runat="server" OnCellEdit="gvItemPro_CellEdit" OnBind="gvItemPro_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="hidIsChanged" runat="server" />
    <asp:CheckBox ID="cbxAdd" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="btnSave" />
    <asp:TextBox ID="hidServerNo" runat="server" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" />
    <asp:TextBox ID="hidtxtDeduct" runat="server" />
    <asp:Button ID="hidbtnSelects" runat="server" OnClick="hidbtnSelects_Click" Text="hidbtnSelects" />
    <asp:TextBox ID="hidtxtSelects" runat="server" />
    <asp:Button ID="hidbtnSelectsPro" runat="server" OnClick="hidbtnSelectsPro_Click" Text="hidbtnSelectsPro" />
    <asp:TextBox ID="hidtxtSelectsPro" runat="server" />
    <asp:HiddenField ID="hidSBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidUBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchNo" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchName" runat="server" />
    <asp:Button ID="hidSBBtnSelectNewBranch" runat="server" OnClick="hidSBBtnSelectNewBranch_Click" Text="hidSBBtnSelectNewBranch" />
    <asp:Button ID="hidUBBtnSelectNewBranch" runat="server" OnClick="hidUBBtnSelectNewBranch_Click" Text="hidUBBtnSelectNewBranch" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnExit" runat="server" OnClick="btnExit_Click" Text="btnExit" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:Button ID="btnRowDelete" runat="server" OnClick="btnRowDelete_Click" Text="btnRowDelete" />
    <asp:Button ID="btnRowDeletePro" runat="server" OnClick="btnRowDeletePro_Click" Text="btnRowDeletePro" />
</form>
</body>
</html>
