<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_ModifyPwd" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Image ID="Image8" runat="server" />
    <div id="divFlow" runat="server"></div>
    <asp:TextBox ID="txtOperatorName" runat="server" />
    <asp:TextBox ID="txtOperatorPwd" runat="server" />
    <asp:TextBox ID="txtNewPwd" runat="server" />
    <asp:TextBox ID="txtNewPwd2" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Label ID="lblDemo" runat="server"></asp:Label>
</form>
</body>
</html>
