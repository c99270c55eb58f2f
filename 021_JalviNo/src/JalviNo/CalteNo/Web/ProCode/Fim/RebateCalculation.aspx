<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Fim_RebateCalculation" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>返利计算</title></head>
<body>
<form id="form1" runat="server">
    <h3>返利计算</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:RadioButton ID="r0" runat="server" />
    <asp:Button ID="btnCalculate" runat="server" OnClick="btnCalculate_Click" Text="btnCalculate" />
</form>
</body>
</html>
