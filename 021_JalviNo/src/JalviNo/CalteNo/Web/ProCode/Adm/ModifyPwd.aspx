<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_ModifyPwd" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
    <h3>修改密码</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Image ID="Image8" runat="server" />
    <div id="divFlow" runat="server"></div>
    <div>操作员：<asp:TextBox ID="txtOperatorName" runat="server" /></div>
    <div>原密码：<asp:TextBox ID="txtOperatorPwd" runat="server" /></div>
    <div>新密码：<asp:TextBox ID="txtNewPwd" runat="server" /></div>
    <div>重复新密码：<asp:TextBox ID="txtNewPwd2" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Label ID="lblDemo" runat="server"></asp:Label>
</form>
</body>
</html>
