<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="媒体设置" Inherits="ProCode_Adm_MediaSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>媒体设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtSheetScanSuccessFile" runat="server" />
    <asp:Label ID="lbSheetScanSuccessFile" runat="server"></asp:Label>
    <asp:Button ID="btnSheetScanSuccessUpload" runat="server" Text="btnSheetScanSuccessUpload" />
    <asp:Button ID="btnSheetScanSuccessPlay" runat="server" Text="btnSheetScanSuccessPlay" />
    <asp:Button ID="btnSheetScanSuccessReset" runat="server" Text="btnSheetScanSuccessReset" />
    <asp:TextBox ID="txtSheetScanErrorFile" runat="server" />
    <asp:Label ID="lbSheetScanErrorFile" runat="server"></asp:Label>
    <asp:Button ID="btnSheetScanErrorUpload" runat="server" Text="btnSheetScanErrorUpload" />
    <asp:Button ID="btnSheetScanErrorPlay" runat="server" Text="btnSheetScanErrorPlay" />
    <asp:Button ID="btnSheetScanErrorReset" runat="server" Text="btnSheetScanErrorReset" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnExit" runat="server" Text="btnExit" />
</asp:Content>
