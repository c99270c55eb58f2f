<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipBatchScoreEncourageVal" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>批量积分调整</title></head>
<body>
<form id="form1" runat="server">
    <h3>批量积分调整</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>积分奖励值：<asp:TextBox ID="txtPNum" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</form>
</body>
</html>
