<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WBranchWarehouseDetail" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:TextBox ID="txtbranch_tel" runat="server" />
    <asp:TextBox ID="txtSaleTime" runat="server" />
    <asp:TextBox ID="txtLongitude" runat="server" />
    <asp:TextBox ID="txtLatitude" runat="server" />
    <asp:TextBox ID="txtProvice" runat="server" />
    <asp:TextBox ID="txtCity" runat="server" />
    <asp:TextBox ID="txtbranch_address" runat="server" />
    <asp:TextBox ID="txtbranch_desc" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" />
    <asp:CheckBox ID="cbxAdd" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="btnSave" />
    <asp:TextBox ID="hidBranchNo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnExit" runat="server" OnClick="btnExit_Click" Text="btnExit" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
