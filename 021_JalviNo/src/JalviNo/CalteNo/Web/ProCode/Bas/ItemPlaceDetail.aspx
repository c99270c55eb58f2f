<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemPlaceDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtplace_no" runat="server" />
    <asp:TextBox ID="txtplace_name" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="0">启用</asp:ListItem><asp:ListItem Value="1">停用</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddlBranchNo" runat="server" />
    <asp:TextBox ID="txtParentPlace" runat="server" />
    <asp:TextBox ID="txtPlaceDesc" runat="server" />
    <asp:TextBox ID="hidParentPlace" runat="server" />
    <asp:TextBox ID="hidBranchNo" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" />
    <asp:CheckBox ID="cbxAdd" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="btnSave" />
    <asp:TextBox ID="hidPlaceNo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
