<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="公司信息" Inherits="ProCode_Adm_CompanyInfo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>公司信息</h3>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:TextBox ID="txtAccountNO" runat="server" />
    <asp:TextBox ID="txtAcctName" runat="server" />
    <asp:TextBox ID="txtAddress" runat="server" />
    <asp:TextBox ID="txtBank" runat="server" />
    <asp:TextBox ID="txtBehindSoftName" runat="server" />
    <asp:TextBox ID="txtBranchNO" runat="server" />
    <asp:TextBox ID="txtContactName" runat="server" />
    <asp:TextBox ID="txtFax" runat="server" />
    <asp:TextBox ID="txtFrontSoftName" runat="server" />
    <asp:TextBox ID="txtGSTaxNo" runat="server" />
    <asp:TextBox ID="txtMail" runat="server" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:TextBox ID="txtPostcode" runat="server" />
    <asp:TextBox ID="txtRecordNo" runat="server" />
    <asp:TextBox ID="txtRecordRemark" runat="server" />
    <asp:TextBox ID="txtTaxID" runat="server" />
    <asp:TextBox ID="txtTel" runat="server" />
    <asp:Button ID="btnLoginLogoDel" runat="server" OnClick="btnLoginLogoDel_Click" Text="btnLoginLogoDel" />
    <asp:Button ID="btnMainLogoDel" runat="server" OnClick="btnMainLogoDel_Click" Text="btnMainLogoDel" />
</asp:Content>
