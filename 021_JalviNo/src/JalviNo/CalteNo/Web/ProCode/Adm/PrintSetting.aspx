<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_PrintSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoPrintAutoWidthY" runat="server" GroupName="rdoPrintAutoWidth" />
    <asp:RadioButton ID="rdoPrintAutoWidthN" runat="server" GroupName="rdoPrintAutoWidth" />
    <asp:RadioButton ID="rdoPrintAutoLineY" runat="server" GroupName="rdoPrintAutoLine" />
    <asp:RadioButton ID="rdoPrintAutoLineN" runat="server" GroupName="rdoPrintAutoLine" />
    <asp:RadioButton ID="rdoSheetPrintY" runat="server" GroupName="rdoSheetPrint" />
    <asp:RadioButton ID="rdoSheetPrintN" runat="server" GroupName="rdoSheetPrint" />
    <asp:TextBox ID="txtFontSize" runat="server" />
    <asp:RadioButton ID="rdoPrintTipsY" runat="server" GroupName="rdoPrintTips" OnCheckedChanged="rdoPrintTipsY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPrintTipsN" runat="server" GroupName="rdoPrintTips" />
    <asp:RadioButton ID="rdoPrintTipsOnly" runat="server" OnCheckedChanged="rdoPrintTipsOnly_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPrintTipsLimit" runat="server" />
    <asp:TextBox ID="txtPrintLimit" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnExit" runat="server" Text="btnExit" />
</asp:Content>
