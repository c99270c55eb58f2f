<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="签名设置" Inherits="ProCode_Adm_Signature" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>签名设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="button" id="btnUpload1" runat="server" value="上一步" />
    <asp:Button ID="btnHeaderReset" runat="server" OnClick="btnHeaderReset_Click" Text="btnHeaderReset" />
    <input type="button" id="btnUpload2" runat="server" value="上一步" />
    <asp:Button ID="btnFooterReset" runat="server" OnClick="btnFooterReset_Click" Text="btnFooterReset" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</asp:Content>
