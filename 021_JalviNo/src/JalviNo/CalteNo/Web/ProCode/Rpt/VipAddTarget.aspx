<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_VipAddTarget" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员目标</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员目标</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="HAction" runat="server" />
    <asp:HiddenField ID="Hyearmonth" runat="server" />
    <asp:HiddenField ID="Hcodeid" runat="server" />
    <asp:HiddenField ID="Htimetype" runat="server" />
    <asp:HiddenField ID="Hplantype" runat="server" />
    <asp:HiddenField ID="Htargettype" runat="server" />
    <table><tr id="trBranch" runat="server"><td>
    <asp:Label ID="lblBranchNO" runat="server">分店：</asp:Label>
    <uc:UCBranchNo ID="txtBranchNO" runat="server" UCBaseType="Branch" />
    </td></tr></table>
    <table><tr id="trCls" runat="server"><td>
    <asp:Label ID="Label1" runat="server">类别：</asp:Label>
    <uc:UCBaseCode ID="txtCls" runat="server" UCBaseType="ItemCls" />
    </td></tr></table>
    <table><tr id="trBrand" runat="server"><td>
    <asp:Label ID="Label2" runat="server">品牌：</asp:Label>
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    </td></tr></table>
    <table><tr id="trSaleMan" runat="server"><td>
    <asp:Label ID="Label3" runat="server">营业员：</asp:Label>
    <uc:UCBaseCode ID="txtSaleMan" runat="server" UCBaseType="Saleman" />
    </td></tr></table>
    <table><tr id="trOperator" runat="server"><td>
    <asp:Label ID="Label4" runat="server">业务员：</asp:Label>
    <uc:UCBaseCode ID="txtOperator" runat="server" UCBaseType="User" />
    </td></tr></table>
    <asp:Label ID="Label5" runat="server">时间：</asp:Label>
    <asp:RadioButton ID="radYear" runat="server" Text="年" GroupName="radTime" OnCheckedChanged="radYear_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="radMonth" runat="server" Text="月" GroupName="radTime" />
    <asp:Label ID="lblYearMonth" runat="server">日期：</asp:Label>
    <asp:HiddenField ID="hidYearMonth" runat="server" />
    <asp:TextBox ID="txtYearMonth" runat="server" />
    <asp:Label ID="lblAim" runat="server">销售目标：</asp:Label>
    <asp:TextBox ID="txtSaleAmt" runat="server" />
    <asp:Label ID="lblProfitAmt" runat="server">销售毛利：</asp:Label>
    <asp:TextBox ID="txtProfitAmt" runat="server" />
    <asp:Label ID="lbMemo" runat="server">备注：</asp:Label>
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="取消" />
</form>
</body>
</html>
