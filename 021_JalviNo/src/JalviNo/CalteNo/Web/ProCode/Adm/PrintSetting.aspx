<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="打印设置" Inherits="ProCode_Adm_PrintSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>打印设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoPrintAutoWidthY" runat="server" GroupName="rdoPrintAutoWidth" Text="是" />
    <asp:RadioButton ID="rdoPrintAutoWidthN" runat="server" GroupName="rdoPrintAutoWidth" Text="否" />
    <asp:RadioButton ID="rdoPrintAutoLineY" runat="server" GroupName="rdoPrintAutoLine" Text="是" />
    <asp:RadioButton ID="rdoPrintAutoLineN" runat="server" GroupName="rdoPrintAutoLine" Text="否" />
    <div>单据审核后才能打印：<asp:RadioButton ID="rdoSheetPrintY" runat="server" GroupName="rdoSheetPrint" Text="启用" />
    <asp:RadioButton ID="rdoSheetPrintN" runat="server" GroupName="rdoSheetPrint" Text="不启用" /></div>
    <div>单据自定义打印明细中字体设置：<asp:TextBox ID="txtFontSize" runat="server" /></div>
    <div>打印时提示：<asp:RadioButton ID="rdoPrintTipsY" runat="server" GroupName="rdoPrintTips" OnCheckedChanged="rdoPrintTipsY_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoPrintTipsN" runat="server" GroupName="rdoPrintTips" Text="不启用" /></div>
    <asp:RadioButton ID="rdoPrintTipsOnly" runat="server" OnCheckedChanged="rdoPrintTipsOnly_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPrintTipsLimit" runat="server" />
    <asp:TextBox ID="txtPrintLimit" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnExit" runat="server" Text="btnExit" />
</asp:Content>
