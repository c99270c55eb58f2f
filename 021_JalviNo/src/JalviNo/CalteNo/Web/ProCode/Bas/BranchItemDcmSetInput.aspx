<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BranchItemDcmSetInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    <asp:TextBox ID="txtMaxQty" runat="server" />
    <asp:TextBox ID="txtMinQty" runat="server" />
    <asp:TextBox ID="txtMomo" runat="server" />
    <uc:UCBaseCode ID="ucWarehouse" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
