<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="特价设置" Inherits="ProCode_Spe_SpecialitySetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>特价设置</h3>
    联机促销只能选择非称重商品
    <asp:RadioButton ID="rdoItemSelectY" runat="server" GroupName="rdoItemSelect" Text="启用" />
    <asp:RadioButton ID="rdoItemSelectN" runat="server" GroupName="rdoItemSelect" Text="不启用" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</asp:Content>
