<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Fim_RebateCalculation" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>返利计算</title></head>
<body>
<form id="form1" runat="server">
    <h3>返利计算</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>加盟店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" /></div>
    <div>计算方式：<asp:RadioButton ID="r0" runat="server" Text="按月计算" /></div>
    <asp:Button ID="btnCalculate" runat="server" OnClick="btnCalculate_Click" Text="计算" />
</form>
</body>
</html>
