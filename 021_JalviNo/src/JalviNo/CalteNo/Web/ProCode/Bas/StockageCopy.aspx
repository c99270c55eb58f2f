<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_StockageCopy" %>
<%@ Register Src="~/Controls/UCItemPlace.ascx" TagName="UCItemPlace" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:UCItemPlace ID="txtBaseItemPlace" runat="server" UCBaseType="BranchArea" />
    <uc:UCItemPlace ID="txtTargetItemPlace" runat="server" UCBaseType="BranchArea" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
