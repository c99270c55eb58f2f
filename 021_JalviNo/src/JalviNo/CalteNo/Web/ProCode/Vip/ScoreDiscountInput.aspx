<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreDiscountInput" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:HiddenField ID="hidIsChanged" runat="server" />
    <asp:DropDownList ID="ddlVipType" runat="server" />
    <asp:TextBox ID="txtAccNum" runat="server" />
    <asp:TextBox ID="txtAccDisc" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
