<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_SpyPay" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>移动支付</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>移动支付</h3>
    <asp:Timer ID="timmer1" runat="server" OnTick="timmer1_Tick" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Label ID="lblTips" runat="server"></asp:Label>
    支付金额：<asp:TextBox ID="txtAmt" runat="server" />
    手机条码：<asp:TextBox ID="txtBarCode" runat="server" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="确定" />
    <asp:Button ID="btnCancle" runat="server" Text="取消" />
</form>
</body>
</html>
