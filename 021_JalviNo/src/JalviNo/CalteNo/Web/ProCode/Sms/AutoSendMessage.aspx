<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Sms_AutoSendMessage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>自动短信</title></head>
<body>
<form id="form1" runat="server">
    <h3>自动短信</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    自动发送时间：<asp:TextBox ID="txtSendTime" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</form>
</body>
</html>
