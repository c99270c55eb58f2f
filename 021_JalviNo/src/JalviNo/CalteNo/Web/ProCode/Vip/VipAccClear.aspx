<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipAccClear" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtPassword" runat="server" />
    <uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" />
    <asp:TextBox ID="vip_end_date" runat="server" />
    <asp:Button ID="btnSign" runat="server" OnClick="btnSign_Click" Text="btnSign" />
</form>
</body>
</html>
