<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Pur_SupplierInputWithOtherInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:TextBox ID="hidSelect" runat="server" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:Button ID="btnBaseInfo" runat="server" Text="btnBaseInfo" />
    <asp:Button ID="btnShopCardPicture" runat="server" Text="btnShopCardPicture" />
    <asp:Button ID="btnAccNoPicture" runat="server" Text="btnAccNoPicture" />
    <asp:Button ID="btnSupplyFee" runat="server" Text="btnSupplyFee" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:TextBox ID="txtSupcustNo" runat="server" />
    <asp:Label ID="lblAutoSet" runat="server"></asp:Label>
    <asp:TextBox ID="txtSupName" runat="server" />
    <asp:TextBox ID="txtSupMan" runat="server" />
    <asp:TextBox ID="txtSubNo" runat="server" />
    <asp:TextBox ID="txtOther1" runat="server" />
    <asp:TextBox ID="txtSupTel" runat="server" />
    <asp:TextBox ID="txtSupAddr" runat="server" />
    <asp:TextBox ID="txtSupFax" runat="server" />
    <asp:TextBox ID="txtZip" runat="server" />
    <asp:TextBox ID="txtSupEmail" runat="server" />
    <asp:Label ID="lblSaleWay" runat="server"></asp:Label>
    <asp:Label ID="lblCombRate" runat="server"></asp:Label>
    <asp:DropDownList ID="ddlSaleWay" runat="server" OnSelectedIndexChanged="ddlSaleWay_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtCombRate" runat="server" />
    <asp:TextBox ID="hidChange" runat="server" />
    <uc:UCBaseCode ID="txtOperID" runat="server" />
    <asp:DropDownList ID="ddlRegionNo" runat="server" />
    <asp:DropDownList ID="ddlPayFlag" runat="server" />
    <asp:DropDownList ID="ddlCheckOutFlag" runat="server" />
    <asp:DropDownList ID="ddlOrderFlag" runat="server" />
    <asp:Label ID="lblAccLevelC" runat="server"></asp:Label>
    <asp:Label ID="lblpo_cycle" runat="server"></asp:Label>
    <asp:TextBox ID="txtpo_cycle" runat="server" />
    <asp:DropDownList ID="ddlAccLevel" runat="server" />
    <asp:TextBox ID="txtSupAcctBack" runat="server" />
    <asp:TextBox ID="txtCheckOutDay" runat="server" />
    <asp:TextBox ID="txtSupAcctNo" runat="server" />
    <asp:TextBox ID="txtCheckOutDate" runat="server" />
    <asp:TextBox ID="txtShopCard" runat="server" />
    <asp:TextBox ID="txtOther3" runat="server" />
    <asp:TextBox ID="txtRegType" runat="server" />
    <asp:DropDownList ID="ddlSupType" runat="server" />
    <asp:Label ID="lblCreditAmt" runat="server"></asp:Label>
    <asp:Label ID="lblAccLevelS" runat="server"></asp:Label>
    <asp:DropDownList ID="ddlAccLevelS" runat="server" />
    <asp:TextBox ID="txtCreditAmt" runat="server" />
    <asp:TextBox ID="txtSupTaxNo" runat="server" />
    <asp:Label ID="lblAccLevel" runat="server"></asp:Label>
    <asp:Label ID="lblOther1" runat="server"></asp:Label>
    <asp:TextBox ID="txtAccLevel" runat="server" />
    <uc:UCBaseCode ID="ucOther1" runat="server" />
    <asp:TextBox ID="txtSupAcctName" runat="server" />
    <asp:Label ID="lblBackupAmt" runat="server"></asp:Label>
    <asp:TextBox ID="txtBackupAmt" runat="server" />
    <asp:Label ID="lblDiscount" runat="server"></asp:Label>
    <asp:TextBox ID="txtDiscount" runat="server" />
    <asp:Label ID="lblvip" runat="server"></asp:Label>
    <uc:UCBaseCode ID="ucvip" runat="server" />
    <table><tr><td id="trBranchNo" runat="server"></td></tr></table>
    <asp:Label ID="lblBranchNo" runat="server"></asp:Label>
    <asp:Image ID="img_UpPic" runat="server" />
    <asp:Button ID="btnUpload1" runat="server" OnClick="btnUpload1_Click" Text="btnUpload1" />
    <asp:Button ID="btnDelImg1" runat="server" OnClick="btnDelImg1_Click" Text="btnDelImg1" />
    <asp:Button ID="btnHid" runat="server" OnClick="btnHid_Click" Text="btnHid" />
    <asp:Button ID="btnCloseUpload" runat="server" OnClick="btnCloseUpload_Click" Text="btnCloseUpload" />
    <asp:HiddenField ID="hidPageName" runat="server" />
    <asp:HiddenField ID="hidImg" runat="server" />
    <asp:Image ID="img_UpPic2" runat="server" />
    <asp:Button ID="btnUpload2" runat="server" OnClick="btnUpload2_Click" Text="btnUpload2" />
    <asp:Button ID="btnDelImg2" runat="server" OnClick="btnDelImg2_Click" Text="btnDelImg2" />
    <asp:Label ID="lbSupplyFeeEmpty" runat="server"></asp:Label>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gridSupplyFee" runat="server" OnBind="gridSupplyFee_Bind"></tc3:GridViewEx>
    <asp:CheckBox ID="cbxAdd" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="btnCopy" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:HiddenField ID="HisSave" runat="server" />
</form>
</body>
</html>
