<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleManInput" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server" />
    <asp:TextBox ID="txtRate" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:TextBox ID="txtCodeID" runat="server" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
