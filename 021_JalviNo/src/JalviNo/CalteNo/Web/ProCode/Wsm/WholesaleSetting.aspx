<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Wsm_WholesaleSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoSupNoY" runat="server" OnCheckedChanged="rdoSupNoY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSupNoN" runat="server" OnCheckedChanged="rdoSupNoN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtSubNo" runat="server" />
    <asp:TextBox ID="txtSubNum" runat="server" />
    <asp:DropDownList ID="ddlPris" runat="server" OnSelectedIndexChanged="ddlPris_SelectedIndexChanged" AutoPostBack="True" />
    <div id="divSub1" runat="server"></div>
    <asp:TextBox ID="txtPreNum1" runat="server" />
    <div id="divSub2" runat="server"></div>
    <asp:TextBox ID="txtPreNum2" runat="server" />
    <asp:RadioButton ID="rdoBuyerDefaultY" runat="server" />
    <asp:RadioButton ID="rdoBuyerDefaultN" runat="server" />
    <asp:TextBox ID="txtSheetDate" runat="server" />
    <asp:RadioButton ID="rdoSheetExitY" runat="server" />
    <asp:RadioButton ID="rdoSheetExitN" runat="server" />
    <asp:RadioButton ID="rdoSheetPurY" runat="server" />
    <asp:RadioButton ID="rdoSheetPurN" runat="server" />
    <asp:RadioButton ID="rdoPrice2Y" runat="server" />
    <asp:RadioButton ID="rdoPrice2N" runat="server" />
    <asp:CheckBox ID="chkTip" runat="server" />
    <asp:CheckBox ID="chkNoSave" runat="server" />
    <asp:CheckBox ID="chkNoApprove" runat="server" />
    <asp:RadioButton ID="rdoShopCard2Y" runat="server" />
    <asp:RadioButton ID="rdoShopCard2N" runat="server" />
    <asp:RadioButton ID="rdoNum1Y" runat="server" />
    <asp:RadioButton ID="rdoNum1N" runat="server" />
    <asp:RadioButton ID="rdoStockNumY" runat="server" />
    <asp:RadioButton ID="rdoStockNumN" runat="server" />
    <asp:RadioButton ID="rdozidongSupY" runat="server" />
    <asp:RadioButton ID="rdozidongSupN" runat="server" />
    <asp:RadioButton ID="rdopresellqtyY" runat="server" />
    <asp:RadioButton ID="rdopresellqtyN" runat="server" />
    <asp:RadioButton ID="rdoAdmCustomer1" runat="server" />
    <asp:RadioButton ID="rdoAdmCustomer2" runat="server" />
    <asp:RadioButton ID="rdoAdmCustomer3" runat="server" />
    <asp:CheckBox ID="cbxJMD" runat="server" />
    <asp:RadioButton ID="rdoHeadquartersY" runat="server" />
    <asp:RadioButton ID="rdoHeadquartersN" runat="server" />
    <asp:RadioButton ID="rdoAllowEditWMY" runat="server" />
    <asp:RadioButton ID="rdoAllowEditWMN" runat="server" />
    <asp:RadioButton ID="rdoApproveForLowerLevelY" runat="server" />
    <asp:RadioButton ID="rdoApproveForLowerLevelN" runat="server" />
    <asp:RadioButton ID="rdoChangeWeiXinSheetY" runat="server" />
    <asp:RadioButton ID="rdoChangeWeiXinSheetN" runat="server" />
    <asp:RadioButton ID="rdoImportWXOrderForVipY" runat="server" />
    <asp:RadioButton ID="rdoImportWXOrderForVipN" runat="server" />
    <asp:RadioButton ID="rdoImportWXOrderForCusY" runat="server" />
    <asp:RadioButton ID="rdoImportWXOrderForCusN" runat="server" />
    <asp:RadioButton ID="rdoWMusevipY" runat="server" />
    <asp:RadioButton ID="rdoWMusevipN" runat="server" />
    <asp:RadioButton ID="rdoUnPromitOnLessCreditY" runat="server" />
    <asp:RadioButton ID="rdoUnPromitOnLessCreditN" runat="server" />
    <asp:RadioButton ID="rdoAdmManageCustomerY" runat="server" />
    <asp:RadioButton ID="rdoAdmManageCustomerN" runat="server" />
    <asp:RadioButton ID="rdoSoCheckY" runat="server" />
    <asp:RadioButton ID="rdoSoCheckN" runat="server" />
    <asp:RadioButton ID="rdoRateY" runat="server" />
    <asp:RadioButton ID="rdoRateN" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
