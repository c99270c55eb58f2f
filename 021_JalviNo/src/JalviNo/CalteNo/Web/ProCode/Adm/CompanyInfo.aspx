<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="公司信息" Inherits="ProCode_Adm_CompanyInfo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>公司信息</h3>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <div>账号：<asp:TextBox ID="txtAccountNO" runat="server" /></div>
    <div>户名：<asp:TextBox ID="txtAcctName" runat="server" /></div>
    <div>地址：<asp:TextBox ID="txtAddress" runat="server" /></div>
    <div>开户行：<asp:TextBox ID="txtBank" runat="server" /></div>
    <div>后台名称：<asp:TextBox ID="txtBehindSoftName" runat="server" /></div>
    <div>机构编码：<asp:TextBox ID="txtBranchNO" runat="server" /></div>
    <div>联系人：<asp:TextBox ID="txtContactName" runat="server" /></div>
    <div>传真：<asp:TextBox ID="txtFax" runat="server" /></div>
    <div>前台名称：<asp:TextBox ID="txtFrontSoftName" runat="server" /></div>
    <div>工商税号：<asp:TextBox ID="txtGSTaxNo" runat="server" /></div>
    <div>邮箱：<asp:TextBox ID="txtMail" runat="server" /></div>
    <div>公司名称：<asp:TextBox ID="txtName" runat="server" /></div>
    <div>邮编：<asp:TextBox ID="txtPostcode" runat="server" /></div>
    <div>备案号：<asp:TextBox ID="txtRecordNo" runat="server" /></div>
    <div>备案说明：<asp:TextBox ID="txtRecordRemark" runat="server" /></div>
    <div>税务登记号：<asp:TextBox ID="txtTaxID" runat="server" /></div>
    <div>电话：<asp:TextBox ID="txtTel" runat="server" /></div>
    <div>登录Logo：<img id="imgUpPic1" alt="" /></div>
    <input type="button" value="上传登录Logo" onclick="OpenQueryWindow('公司Logo上传', 'CompanyLogoUpFile.aspx?uptype=1');" />
    <asp:Button ID="btnLoginLogoDel" runat="server" OnClick="btnLoginLogoDel_Click" Text="还原登录Logo" />
    <div>主界面Logo：<img id="imgUpPic2" alt="" /></div>
    <input type="button" value="上传主界面Logo" onclick="OpenQueryWindow('公司Logo上传', 'CompanyLogoUpFile.aspx?uptype=2');" />
    <asp:Button ID="btnMainLogoDel" runat="server" OnClick="btnMainLogoDel_Click" Text="还原主界面Logo" />
<script type="text/javascript">
    /* CompanyLogoUpFile.aspx calls this once the picture is uploaded: show it, keep its path as the logo setting. */
    function refreshimg(uptype, path, absolutePath) {
        document.getElementById('imgUpPic' + uptype).src = path;
        ProCode_Adm_CompanyInfo.SaveLogoPath(uptype, absolutePath);
    }
</script>
</asp:Content>
