<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_GZCustomerDetail" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtCust_No" runat="server" />
    <asp:TextBox ID="txtCust_Name" runat="server" />
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:TextBox ID="txtCust_Tel" runat="server" />
    <asp:TextBox ID="txtCust_Man" runat="server" />
    <asp:TextBox ID="txtCust_Addr" runat="server" />
    <asp:TextBox ID="txtCust_Memo1" runat="server" />
    <asp:TextBox ID="txtCust_Memo2" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" />
    <asp:CheckBox ID="cbxAdd" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="btnSave" />
    <asp:TextBox ID="hidBranchNo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
