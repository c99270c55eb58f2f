<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemTaxNoInput" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品税号</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品税号</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    货号：<asp:TextBox ID="txtitem_no" runat="server" />
    税收分类编号：<asp:TextBox ID="txttax_no" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</form>
</body>
</html>
