<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="签名设置" Inherits="ProCode_Adm_Signature" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>签名设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>页眉标识：<img id="imgHeader" alt="" /></div>
    <input type="button" id="btnUpload1" runat="server" value="上传" onclick="OpenQueryWindow('页眉标识上传', 'CompanyLogoUpFile.aspx?uptype=sheet_print_header');" />
    <asp:Button ID="btnHeaderReset" runat="server" OnClick="btnHeaderReset_Click" Text="还原" />
    <div>页脚标识：<img id="imgFooter" alt="" /></div>
    <input type="button" id="btnUpload2" runat="server" value="上传" onclick="OpenQueryWindow('页脚标识上传', 'CompanyLogoUpFile.aspx?uptype=sheet_print_footer');" />
    <asp:Button ID="btnFooterReset" runat="server" OnClick="btnFooterReset_Click" Text="还原" />
<script type="text/javascript">
    /* CompanyLogoUpFile.aspx calls this once the picture is uploaded: show it, keep its path as the header or footer setting. */
    function refreshimg(uptype, path, absolutePath) {
        document.getElementById(uptype.toLowerCase() == 'sheet_print_header' ? 'imgHeader' : 'imgFooter').src = path;
        ProCode_Adm_Signature.SaveLogoPath(uptype, absolutePath);
    }
</script>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</asp:Content>
