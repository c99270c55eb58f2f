<%@ Page Language="C#" AutoEventWireup="true" Inherits="SetDBConnection" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据库连接设置</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>数据库连接设置</h3>
    服务器：<asp:TextBox ID="txServer" runat="server" />
    数据库：<asp:TextBox ID="txDatabase" runat="server" />
    用户名：<asp:TextBox ID="txSaName" runat="server" />
    密码：<asp:TextBox ID="txSaPwd" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</form>
</body>
</html>
