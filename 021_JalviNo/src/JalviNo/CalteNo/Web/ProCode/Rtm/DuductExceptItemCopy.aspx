<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DuductExceptItemCopy" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCBranchNo ID="ucWarehouse" runat="server" />
    <uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="txtItemBrand" runat="server" UCBaseType="TrandMark" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
