<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateSetDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">btnInsert</button>
    <button type="button" id="Button1" runat="server">Button1</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_ServerClick">btnSave</button>
    <button type="button" id="btnReturn" runat="server" OnServerClick="btnReturn_ServerClick">btnReturn</button>
    <button type="button" id="btnHidReturn" runat="server">btnHidReturn</button>
    <button type="button" id="btnHidInsert" runat="server">btnHidInsert</button>
    <asp:HiddenField ID="hidDivIndex" runat="server" />
    <asp:HiddenField ID="hidSBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidUBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidGoodsSelectRowID" runat="server" />
    <asp:HiddenField ID="hidServiceSelectRowID" runat="server" />
    <asp:HiddenField ID="hidNewSelJCTypeNo" runat="server" />
    <asp:HiddenField ID="hidNewSelJCTypeName" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchNo" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchName" runat="server" />
    <asp:HiddenField ID="hidNewSelClsBrandNo" runat="server" />
    <asp:HiddenField ID="hidNewSelClsBrandName" runat="server" />
    <asp:HiddenField ID="hidNewGoodsNo" runat="server" />
    <asp:Button ID="hidSBBtnSelectNewBranch" runat="server" OnClick="hidSBBtnSelectNewBranch_Click" Text="hidSBBtnSelectNewBranch" />
    <asp:Button ID="hidUBBtnSelectNewBranch" runat="server" OnClick="hidUBBtnSelectNewBranch_Click" Text="hidUBBtnSelectNewBranch" />
    <asp:Button ID="hidGoodsBtnSelectNew" runat="server" OnClick="hidGoodsBtnSelectNew_Click" Text="hidGoodsBtnSelectNew" />
    <asp:Button ID="hidServiceBtnSelectNew" runat="server" OnClick="hidServiceBtnSelectNew_Click" Text="hidServiceBtnSelectNew" />
    <asp:HiddenField ID="hidCertCode" runat="server" />
    <asp:HiddenField ID="hidCertCodeOther" runat="server" />
    <asp:HiddenField ID="hidAction" runat="server" />
    <asp:HiddenField ID="hidBtnState" runat="server" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:HiddenField ID="hidCertCls" runat="server" />
    <asp:TextBox ID="txtCertCode" runat="server" />
    <asp:DropDownList ID="ddlSendStatus" runat="server"><asp:ListItem Value="1">允许发放</asp:ListItem><asp:ListItem Value="0">停止发放</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtDescrible" runat="server" />
    <asp:DropDownList ID="ddlCertClass" runat="server" />
    <asp:RadioButtonList ID="rdoUsedScene" runat="server" />
    <asp:DropDownList ID="ddlCertType" runat="server"><asp:ListItem Value="0">代金券</asp:ListItem><asp:ListItem Value="1">领用券</asp:ListItem><asp:ListItem Value="2">折扣券</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtCertVal" runat="server" />
    <asp:TextBox ID="txtDisAmt" runat="server" />
    <asp:TextBox ID="txtPreNums" runat="server" />
    <input type="radio" id="radDate" runat="server" name="rdoValidity" />
    <uc:UCCalendar ID="txtBeginAndEnd" runat="server" />
    <input type="radio" id="radDay" runat="server" name="rdoValidity" />
    <asp:TextBox ID="txtStartDay" runat="server" />
    <asp:TextBox ID="txtValidity" runat="server" />
    <asp:CheckBox ID="chkMonday" runat="server" />
    <asp:CheckBox ID="chkTuesday" runat="server" />
    <asp:CheckBox ID="chkWednesday" runat="server" />
    <asp:CheckBox ID="chkThursday" runat="server" />
    <asp:CheckBox ID="chkFriday" runat="server" />
    <asp:CheckBox ID="chkSaturday" runat="server" />
    <asp:CheckBox ID="chkSunday" runat="server" />
    <asp:TextBox ID="txtLimitUse" runat="server" />
    <asp:TextBox ID="txtLimitGet" runat="server" />
    <asp:TextBox ID="txtLimitAll" runat="server" />
    <asp:TextBox ID="txtUseAmt" runat="server" />
    <asp:TextBox ID="txtUseNum" runat="server" />
    <asp:TextBox ID="txtUseServalGiftCertificate" runat="server" />
    <asp:CheckBox ID="cbHFYJ" runat="server" />
    <asp:CheckBox ID="cbHFHYJ" runat="server" />
    <asp:CheckBox ID="cbPLUS" runat="server" />
    <asp:CheckBox ID="cbGIFT" runat="server" />
    <asp:CheckBox ID="cbPROM" runat="server" />
    <asp:CheckBox ID="cbSPEC" runat="server" />
    <asp:CheckBox ID="cbDouble" runat="server" />
    <asp:Label ID="Label2" runat="server"></asp:Label>
    <asp:Label ID="Label3" runat="server"></asp:Label>
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <asp:Label ID="Label5" runat="server"></asp:Label>
    <asp:CheckBox ID="chkLimitSendBranch" runat="server" />
    <asp:Button ID="btnSBAdd" runat="server" OnClick="btnSBAdd_Click" Text="btnSBAdd" />
    <asp:Button ID="btnSBDelete" runat="server" OnClick="btnSBDelete_Click" Text="btnSBDelete" />
    <asp:CheckBox ID="chkLimitUseBranch" runat="server" />
    <asp:Button ID="btnUBAdd" runat="server" OnClick="btnUBAdd_Click" Text="btnUBAdd" />
    <asp:Button ID="btnUBDelete" runat="server" OnClick="btnUBDelete_Click" Text="btnUBDelete" />
    <tc3:GridViewEx ID="gvSBList" runat="server" OnBind="gvSBList_Bind" OnCellEdit="gvSBList_CellEdit"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvUBList" runat="server" OnBind="gvUBList_Bind" OnCellEdit="gvUBList_CellEdit"></tc3:GridViewEx>
    <asp:CheckBox ID="chkLimitGoods" runat="server" />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <input type="text" id="hideFileName" runat="server" />
    <asp:RadioButtonList ID="radLimitGoods" runat="server" OnSelectedIndexChanged="radLimitGoods_SelectedIndexChanged" AutoPostBack="True" />
    <asp:Button ID="btnGoodsImport" runat="server" OnClick="btnGoodsImport_Click" Text="btnGoodsImport" />
    <asp:Button ID="btnGoodsAdd" runat="server" OnClick="btnGoodsAdd_Click" Text="btnGoodsAdd" />
    <asp:Button ID="btnGoodsDelete" runat="server" OnClick="btnGoodsDelete_Click" Text="btnGoodsDelete" />
    <tc3:GridViewEx ID="gvGoodsList" runat="server" OnBind="gvGoodsList_Bind" OnCellEdit="gvGoodsList_CellEdit"></tc3:GridViewEx>
    <asp:CheckBox ID="chkLimitServiceLimit" runat="server" />
    <asp:RadioButtonList ID="rdoLimitService" runat="server" />
    <asp:Button ID="btnServiceAdd" runat="server" OnClick="btnServiceAdd_Click" Text="btnServiceAdd" />
    <asp:Button ID="btnServiceDel" runat="server" OnClick="btnServiceDel_Click" Text="btnServiceDel" />
    <tc3:GridViewEx ID="gvServiceList" runat="server" OnBind="gvServiceList_Bind" OnCellEdit="gvServiceList_CellEdit"></tc3:GridViewEx>
    <input type="radio" id="rdoHand" runat="server" name="rdoCodeWay" />
    <input type="radio" id="rdoRandm" runat="server" name="rdoCodeWay" />
    <asp:TextBox ID="txtRandm" runat="server" />
    <input type="radio" id="rdoBranchRandm" runat="server" name="rdoCodeWay" />
    <asp:TextBox ID="txtBranchRandm" runat="server" />
    <input type="radio" id="rdoTransaction" runat="server" name="rdoCodeWay" />
    <asp:TextBox ID="txtPrefix" runat="server" />
    <input type="radio" id="R2" runat="server" name="rdoNoWay" />
    <input type="radio" id="R1" runat="server" name="rdoNoWay" />
    <asp:TextBox ID="txtStartNo" runat="server" />
    <asp:TextBox ID="txtStep" runat="server" />
    <asp:TextBox ID="txtSuffiex" runat="server" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <asp:TextBox ID="hidSupNo" runat="server" />
    <asp:TextBox ID="ShareRate" runat="server" />
    <asp:DropDownList ID="ddlShareType" runat="server" />
</form>
</body>
</html>
