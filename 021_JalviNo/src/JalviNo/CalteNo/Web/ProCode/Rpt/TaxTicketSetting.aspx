<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_TaxTicketSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>税票设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>税票设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:HiddenField ID="hId" runat="server" />
    税率：<asp:TextBox ID="txtTax" runat="server" />
    收款人：<asp:TextBox ID="txtPayer" runat="server" />
    复核人：<asp:TextBox ID="txtChecker" runat="server" />
    销售方地址：<asp:TextBox ID="txtsaler_addr" runat="server" />
    销售方电话：<asp:TextBox ID="txtsaler_tel" runat="server" />
    开户行：<asp:TextBox ID="txtsaler_bank" runat="server" />
    银行账号：<asp:TextBox ID="txtsaler_account" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="Button2" Style="display: none" />
</form>
</body>
</html>
