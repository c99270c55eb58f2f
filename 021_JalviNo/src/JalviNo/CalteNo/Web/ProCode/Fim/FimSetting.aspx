<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Fim_FimSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:RadioButton ID="rdoAutoBalacneY" runat="server" GroupName="rdoAutoBalacne" />
    <asp:RadioButton ID="rdoAutoBalacneN" runat="server" GroupName="rdoAutoBalacne" />
    <asp:RadioButton ID="rdoPayAtonceY" runat="server" GroupName="rdoPayAtonce" />
    <asp:RadioButton ID="rdoPayAtonceN" runat="server" GroupName="rdoPayAtonce" />
    <div id="divSub1" runat="server"></div>
    <asp:TextBox ID="txtBalDayNum" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
