<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Sms_SendOne" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSend" runat="server" OnServerClick="btnSend_Click">btnSend</button>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="txtMobile" runat="server" />
    <asp:TextBox ID="txtContent" runat="server" />
    <asp:Label ID="lblLen" runat="server"></asp:Label>
    <asp:TextBox ID="txtEnd" runat="server" />
</form>
</body>
</html>
