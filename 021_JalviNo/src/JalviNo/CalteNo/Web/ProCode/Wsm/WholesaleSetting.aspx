<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Wsm_WholesaleSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:RadioButton ID="rdoSupNoY" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSupNoN" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtSubNo" runat="server" />
    <asp:TextBox ID="txtSubNum" runat="server" />
    <asp:DropDownList ID="ddlPris" runat="server" OnSelectedIndexChanged="ddlPris_SelectedIndexChanged" AutoPostBack="True" />
    <div id="divSub1" runat="server"></div>
    <asp:TextBox ID="txtPreNum1" runat="server" />
    <div id="divSub2" runat="server"></div>
    <asp:TextBox ID="txtPreNum2" runat="server" />
    <asp:RadioButton ID="rdoBuyerDefaultY" runat="server" GroupName="rdoBuyerDefault" />
    <asp:RadioButton ID="rdoBuyerDefaultN" runat="server" GroupName="rdoBuyerDefault" />
    <asp:TextBox ID="txtSheetDate" runat="server" />
    <asp:RadioButton ID="rdoSheetExitY" runat="server" GroupName="rdoSheetExit" />
    <asp:RadioButton ID="rdoSheetExitN" runat="server" GroupName="rdoSheetExit" />
    <asp:RadioButton ID="rdoSheetPurY" runat="server" GroupName="rdoSheetPur" />
    <asp:RadioButton ID="rdoSheetPurN" runat="server" GroupName="rdoSheetPur" />
    <asp:RadioButton ID="rdoPrice2Y" runat="server" GroupName="rdoPrice2" />
    <asp:RadioButton ID="rdoPrice2N" runat="server" GroupName="rdoPrice2" />
    <asp:CheckBox ID="chkTip" runat="server" />
    <asp:CheckBox ID="chkNoSave" runat="server" />
    <asp:CheckBox ID="chkNoApprove" runat="server" />
    <asp:RadioButton ID="rdoShopCard2Y" runat="server" GroupName="rdoShopCard2" />
    <asp:RadioButton ID="rdoShopCard2N" runat="server" GroupName="rdoShopCard2" />
    <asp:RadioButton ID="rdoNum1Y" runat="server" GroupName="rdoNum1" />
    <asp:RadioButton ID="rdoNum1N" runat="server" GroupName="rdoNum1" />
    <asp:RadioButton ID="rdoStockNumY" runat="server" GroupName="rdoStockNum" />
    <asp:RadioButton ID="rdoStockNumN" runat="server" GroupName="rdoStockNum" />
    <asp:RadioButton ID="rdozidongSupY" runat="server" GroupName="rdozidongSup" />
    <asp:RadioButton ID="rdozidongSupN" runat="server" GroupName="rdozidongSup" />
    <asp:RadioButton ID="rdopresellqtyY" runat="server" GroupName="rdopresellqty" />
    <asp:RadioButton ID="rdopresellqtyN" runat="server" GroupName="rdopresellqty" />
    <asp:RadioButton ID="rdoAdmCustomer1" runat="server" GroupName="rdoAdmCustomer" />
    <asp:RadioButton ID="rdoAdmCustomer2" runat="server" GroupName="rdoAdmCustomer" />
    <asp:RadioButton ID="rdoAdmCustomer3" runat="server" GroupName="rdoAdmCustomer" />
    <asp:CheckBox ID="cbxJMD" runat="server" />
    <asp:RadioButton ID="rdoHeadquartersY" runat="server" GroupName="rdoHeadquarters" />
    <asp:RadioButton ID="rdoHeadquartersN" runat="server" GroupName="rdoHeadquarters" />
    <asp:RadioButton ID="rdoAllowEditWMY" runat="server" GroupName="rdoAllowEditWM" />
    <asp:RadioButton ID="rdoAllowEditWMN" runat="server" GroupName="rdoAllowEditWM" />
    <asp:RadioButton ID="rdoApproveForLowerLevelY" runat="server" GroupName="rdoApproveForLowerLevel" />
    <asp:RadioButton ID="rdoApproveForLowerLevelN" runat="server" GroupName="rdoApproveForLowerLevel" />
    <asp:RadioButton ID="rdoChangeWeiXinSheetY" runat="server" GroupName="rdoChangeWeiXinSheet" />
    <asp:RadioButton ID="rdoChangeWeiXinSheetN" runat="server" GroupName="rdoChangeWeiXinSheet" />
    <asp:RadioButton ID="rdoImportWXOrderForVipY" runat="server" GroupName="rdoImportWXOrderForVip" />
    <asp:RadioButton ID="rdoImportWXOrderForVipN" runat="server" GroupName="rdoImportWXOrderForVip" />
    <asp:RadioButton ID="rdoImportWXOrderForCusY" runat="server" GroupName="rdoImportWXOrderForCus" />
    <asp:RadioButton ID="rdoImportWXOrderForCusN" runat="server" GroupName="rdoImportWXOrderForCus" />
    <asp:RadioButton ID="rdoWMusevipY" runat="server" GroupName="rdoWMusevip" />
    <asp:RadioButton ID="rdoWMusevipN" runat="server" GroupName="rdoWMusevip" />
    <asp:RadioButton ID="rdoUnPromitOnLessCreditY" runat="server" GroupName="rdoUnPromitOnLessCredit" />
    <asp:RadioButton ID="rdoUnPromitOnLessCreditN" runat="server" GroupName="rdoUnPromitOnLessCredit" />
    <asp:RadioButton ID="rdoAdmManageCustomerY" runat="server" GroupName="rdoAdmManageCustomer" />
    <asp:RadioButton ID="rdoAdmManageCustomerN" runat="server" GroupName="rdoAdmManageCustomer" />
    <asp:RadioButton ID="rdoSoCheckY" runat="server" GroupName="rdoSoCheck" />
    <asp:RadioButton ID="rdoSoCheckN" runat="server" GroupName="rdoSoCheck" />
    <asp:RadioButton ID="rdoRateY" runat="server" GroupName="rdoRate" />
    <asp:RadioButton ID="rdoRateN" runat="server" GroupName="rdoRate" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
