<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_VipAddTarget" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="HAction" runat="server" />
    <asp:HiddenField ID="Hyearmonth" runat="server" />
    <asp:HiddenField ID="Hcodeid" runat="server" />
    <asp:HiddenField ID="Htimetype" runat="server" />
    <asp:HiddenField ID="Hplantype" runat="server" />
    <asp:HiddenField ID="Htargettype" runat="server" />
    <table><tr id="trBranch" runat="server"><td></td></tr></table>
    <asp:Label ID="lblBranchNO" runat="server"></asp:Label>
    <uc:UCBranchNo ID="txtBranchNO" runat="server" />
    <table><tr id="trCls" runat="server"><td></td></tr></table>
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtCls" runat="server" UCBaseType="ItemCls" />
    <table><tr id="trBrand" runat="server"><td></td></tr></table>
    <asp:Label ID="Label2" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <table><tr id="trSaleMan" runat="server"><td></td></tr></table>
    <asp:Label ID="Label3" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtSaleMan" runat="server" />
    <table><tr id="trOperator" runat="server"><td></td></tr></table>
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtOperator" runat="server" />
    <asp:Label ID="Label5" runat="server"></asp:Label>
    <asp:RadioButton ID="radYear" runat="server" GroupName="radTime" OnCheckedChanged="radYear_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="radMonth" runat="server" GroupName="radTime" />
    <asp:Label ID="lblYearMonth" runat="server"></asp:Label>
    <asp:HiddenField ID="hidYearMonth" runat="server" />
    <asp:TextBox ID="txtYearMonth" runat="server" />
    <asp:Label ID="lblAim" runat="server"></asp:Label>
    <asp:TextBox ID="txtSaleAmt" runat="server" />
    <asp:Label ID="lblProfitAmt" runat="server"></asp:Label>
    <asp:TextBox ID="txtProfitAmt" runat="server" />
    <asp:Label ID="lbMemo" runat="server"></asp:Label>
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="btnCancel" />
</form>
</body>
</html>
