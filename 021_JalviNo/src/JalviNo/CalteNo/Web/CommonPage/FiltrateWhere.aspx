<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_FiltrateWhere" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>筛选</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3><asp:Literal ID="ltlTitle" runat="server" Text="筛选" /></h3>
    <asp:Button ID="btnCancel" runat="server" Text="取消" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="确定" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="parent.close(); return false;" />
</form>
</body>
</html>
