<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="翼支付" Inherits="ProCode_Adm_OtherPaySetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>翼支付</h3>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtKEY" runat="server" />
    <asp:TextBox ID="txtMD5KEY" runat="server" />
    <div>翼支付商户号：<asp:TextBox ID="txtYZFSHH" runat="server" /></div>
    <asp:CheckBox ID="cbxISYZFPrint" runat="server" Text="翼支付打印" />
    <div>翼支付打印次数：<asp:TextBox ID="txtYZFPrintNum" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
</asp:Content>
