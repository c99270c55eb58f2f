<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="媒体设置" Inherits="ProCode_Adm_MediaSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>媒体设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>单据扫描成功提示音：<asp:TextBox ID="txtSheetScanSuccessFile" runat="server" /></div>
    <asp:Label ID="lbSheetScanSuccessFile" runat="server"></asp:Label>
    <asp:Button ID="btnSheetScanSuccessUpload" runat="server" Text="上传" />
    <asp:Button ID="btnSheetScanSuccessPlay" runat="server" Text="播放" />
    <asp:Button ID="btnSheetScanSuccessReset" runat="server" Text="还原" />
    <div>单据扫描失败提示音：<asp:TextBox ID="txtSheetScanErrorFile" runat="server" /></div>
    <asp:Label ID="lbSheetScanErrorFile" runat="server"></asp:Label>
    <asp:Button ID="btnSheetScanErrorUpload" runat="server" Text="上传" />
    <asp:Button ID="btnSheetScanErrorPlay" runat="server" Text="播放" />
    <asp:Button ID="btnSheetScanErrorReset" runat="server" Text="还原" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnExit" runat="server" Text="退出" />
</asp:Content>
