<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_SpyPay" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Timer ID="timmer1" runat="server" OnTick="timmer1_Tick" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Label ID="lblTips" runat="server"></asp:Label>
    <asp:TextBox ID="txtAmt" runat="server" />
    <asp:TextBox ID="txtBarCode" runat="server" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="btnOK" />
    <asp:Button ID="btnCancle" runat="server" Text="btnCancle" />
</form>
</body>
</html>
