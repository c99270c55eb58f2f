<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_PercentageSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" />
    <asp:TextBox ID="hidBFNO" runat="server" />
    <asp:TextBox ID="hidBFFileName" runat="server" />
    <asp:TextBox ID="hidBFExistNames" runat="server" />
    <asp:RadioButton ID="RadioButton1" runat="server" GroupName="rdoDeductType" />
    <asp:RadioButton ID="RadioButton2" runat="server" GroupName="rdoDeductType" />
    <asp:RadioButton ID="RadioButton3" runat="server" GroupName="rdoDeductType" />
    <asp:RadioButton ID="RadioButton4" runat="server" GroupName="rdoDeductType" OnCheckedChanged="RadioButton4_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="RadioButton5" runat="server" GroupName="rdoDeductPriority" />
    <asp:RadioButton ID="RadioButton6" runat="server" GroupName="rdoDeductPriority" />
    <asp:RadioButton ID="rdoCalType1" runat="server" GroupName="rdoCalType" OnCheckedChanged="rdoCalType1_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoCalType2" runat="server" GroupName="rdoCalType" OnCheckedChanged="rdoCalType2_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkSpecNotT" runat="server" OnCheckedChanged="chkSpecNotT_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkVipPriceP" runat="server" />
    <asp:CheckBox ID="chkCompon" runat="server" />
    <asp:CheckBox ID="chkSave" runat="server" />
    <asp:CheckBox ID="chkSpeSave" runat="server" />
    <asp:CheckBox ID="chkVipJf" runat="server" />
    <asp:TextBox ID="txtSaleRate" runat="server" />
    <asp:RadioButton ID="rdoCoverByProject" runat="server" GroupName="rdoCover" />
    <asp:RadioButton ID="rodCoverByDetail" runat="server" GroupName="rdoCover" />
    <asp:RadioButton ID="rdoAutoCalcY" runat="server" GroupName="rdoAutoCalc" />
    <asp:RadioButton ID="rdoAutoCalcN" runat="server" GroupName="rdoAutoCalc" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
