<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemTaxNoInput" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtitem_no" runat="server" />
    <asp:TextBox ID="txttax_no" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
