<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_Default12" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:DropDownList ID="ddlModelName" runat="server" OnSelectedIndexChanged="ddlModelName_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtModelName" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnSetDefault" runat="server" OnClick="btnSetDefault_Click" Text="btnSetDefault" />
    <asp:Button ID="btnNewModel" runat="server" OnClick="btnNewModel_Click" Text="btnNewModel" />
    <asp:Button ID="btnDeleteModel" runat="server" OnClick="btnDeleteModel_Click" Text="btnDeleteModel" />
    <asp:Button ID="btnHidNewModel" runat="server" Text="btnHidNewModel" />
    <asp:TextBox ID="hidFrmId" runat="server" />
    <asp:TextBox ID="hidTransNo" runat="server" />
    <asp:TextBox ID="txtOffsetTop" runat="server" />
    <asp:CheckBox ID="chkDisplayHead" runat="server" />
    <asp:CheckBox ID="chkDisplayPageSum" runat="server" />
    <asp:Label ID="lbTS" runat="server"></asp:Label>
    <asp:TextBox ID="txtTSModelName" runat="server" />
    <asp:Button ID="btnToSave" runat="server" OnClick="btnToSave_Click" Text="btnToSave" />
    <asp:TextBox ID="hidPrintDesign" runat="server" />
    <asp:TextBox ID="hidTableId" runat="server" />
</form>
</body>
</html>
