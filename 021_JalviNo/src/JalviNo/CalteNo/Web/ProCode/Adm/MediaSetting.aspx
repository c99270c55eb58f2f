<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="媒体设置" Inherits="ProCode_Adm_MediaSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>媒体设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>单据扫描成功提示音：<asp:TextBox ID="txtSheetScanSuccessFile" runat="server" /></div>
    <asp:Label ID="lbSheetScanSuccessFile" runat="server"></asp:Label>
    <asp:Button ID="btnSheetScanSuccessUpload" runat="server" Text="上传" OnClientClick="OpenQueryWindow('提示音上传', 'CompanyLogoUpFile.aspx?uptype=SHEET_SCAN_SUCCESS'); return false;" />
    <asp:Button ID="btnSheetScanSuccessPlay" runat="server" Text="播放" />
    <asp:Button ID="btnSheetScanSuccessReset" runat="server" Text="还原" OnClientClick="return resetSound('SHEET_SCAN_SUCCESS', 'txtSheetScanSuccessFile');" />
    <div>单据扫描失败提示音：<asp:TextBox ID="txtSheetScanErrorFile" runat="server" /></div>
    <asp:Label ID="lbSheetScanErrorFile" runat="server"></asp:Label>
    <asp:Button ID="btnSheetScanErrorUpload" runat="server" Text="上传" OnClientClick="OpenQueryWindow('提示音上传', 'CompanyLogoUpFile.aspx?uptype=SHEET_SCAN_ERROR'); return false;" />
    <asp:Button ID="btnSheetScanErrorPlay" runat="server" Text="播放" />
    <asp:Button ID="btnSheetScanErrorReset" runat="server" Text="还原" OnClientClick="return resetSound('SHEET_SCAN_ERROR', 'txtSheetScanErrorFile');" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnExit" runat="server" Text="退出" />
<script type="text/javascript">
    /* CompanyLogoUpFile.aspx calls this once the sound is uploaded: it becomes the sheet scan sound; the page shows it anew. */
    function refreshimg(uptype, path, absolutePath) {
        alert(ProCode_Adm_MediaSetting.UploadSheetScanAudioFile(uptype, path, absolutePath).value ? '设置成功！' : '设置失败！');
        location.href = location.href;
    }
    /* 还原: the system's sound comes back. */
    function resetSound(uptype, txtId) {
        alert(ProCode_Adm_MediaSetting.ResetSheetScanAudioFile(uptype, _el(txtId).value).value ? '还原成功！' : '还原失败！');
        location.href = location.href;
        return false;
    }
</script>
</asp:Content>
