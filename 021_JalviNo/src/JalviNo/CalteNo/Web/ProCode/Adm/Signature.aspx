<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_Signature" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="button" id="btnUpload1" runat="server" />
    <asp:Button ID="btnHeaderReset" runat="server" OnClick="btnHeaderReset_Click" Text="btnHeaderReset" />
    <input type="button" id="btnUpload2" runat="server" />
    <asp:Button ID="btnFooterReset" runat="server" OnClick="btnFooterReset_Click" Text="btnFooterReset" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</asp:Content>
