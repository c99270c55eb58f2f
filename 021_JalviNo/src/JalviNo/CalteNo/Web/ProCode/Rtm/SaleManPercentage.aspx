<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleManPercentage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营业员提成</title></head>
<body>
<form id="form1" runat="server">
    <h3>营业员提成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</form>
</body>
</html>
