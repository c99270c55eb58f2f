<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_StockageCopy" %>
<%@ Register Src="~/Controls/UCItemPlace.ascx" TagName="UCItemPlace" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>存量指标复制</title></head>
<body>
<form id="form1" runat="server">
    <h3>存量指标复制</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    原库位：<uc:UCItemPlace ID="txtBaseItemPlace" runat="server" UCBaseType="BranchArea" />
    目标库位：<uc:UCItemPlace ID="txtTargetItemPlace" runat="server" UCBaseType="BranchArea" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="复制" />
</form>
</body>
</html>
