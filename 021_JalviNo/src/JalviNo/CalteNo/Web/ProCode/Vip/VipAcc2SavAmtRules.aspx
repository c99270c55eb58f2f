<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipAcc2SavAmtRules" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>兑换规则</title></head>
<body>
<form id="form1" runat="server">
    <h3>兑换规则</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <tc3:GridViewEx ID="gv1" runat="server"></tc3:GridViewEx>
</form>
</body>
</html>
