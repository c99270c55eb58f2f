<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Stm_WareHouseSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoPDorZCbyHeadY" runat="server" />
    <asp:RadioButton ID="rdoPDorZCbyHeadN" runat="server" />
    <asp:RadioButton ID="rdoYPLinkageY" runat="server" />
    <asp:RadioButton ID="rdoYPLinkageN" runat="server" />
    <asp:RadioButton ID="rdoStoreY" runat="server" OnCheckedChanged="rdoStoreY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoStoreN" runat="server" OnCheckedChanged="rdoStoreN_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoTips1" runat="server" OnCheckedChanged="rdoTips1_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoTips2" runat="server" OnCheckedChanged="rdoTips2_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxTips" runat="server" />
    <asp:RadioButton ID="rdoStockQueryY" runat="server" />
    <asp:RadioButton ID="rdoStockQueryN" runat="server" />
    <asp:RadioButton ID="rdoCHCheckQtyY" runat="server" />
    <asp:RadioButton ID="rdoCHCheckQtyN" runat="server" />
    <asp:RadioButton ID="rdoRtCostPriceY" runat="server" />
    <asp:RadioButton ID="rdoRtCostPriceN" runat="server" />
    <asp:TextBox ID="txtCostInPriceTimes" runat="server" />
    <asp:RadioButton ID="rdoCRQtyY" runat="server" />
    <asp:RadioButton ID="rdoCRQtyN" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
