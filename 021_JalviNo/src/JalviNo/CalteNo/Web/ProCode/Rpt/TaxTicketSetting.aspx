<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_TaxTicketSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:HiddenField ID="hId" runat="server" />
    <asp:TextBox ID="txtTax" runat="server" />
    <asp:TextBox ID="txtPayer" runat="server" />
    <asp:TextBox ID="txtChecker" runat="server" />
    <asp:TextBox ID="txtsaler_addr" runat="server" />
    <asp:TextBox ID="txtsaler_tel" runat="server" />
    <asp:TextBox ID="txtsaler_bank" runat="server" />
    <asp:TextBox ID="txtsaler_account" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
