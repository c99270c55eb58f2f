<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Sms_SendOne" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>单发短信</title></head>
<body>
<form id="form1" runat="server">
    <h3>单发短信</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSend" runat="server" OnServerClick="btnSend_Click">发送</button>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <br />发送主题：<asp:TextBox ID="txtMemo" runat="server" />
    <br />手机号码：<asp:TextBox ID="txtMobile" runat="server" />
    <br />发送内容：<asp:TextBox ID="txtContent" runat="server" />
    <asp:Label ID="lblLen" runat="server"></asp:Label>
    <br />短信结尾：<asp:TextBox ID="txtEnd" runat="server" />
</form>
</body>
</html>
