<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_JxcBalance" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:DropDownList ID="ddrbranch_no" runat="server" />
    <input type="text" id="txtRERUN_DATE" runat="server" />
    <asp:Button ID="btnJxc" runat="server" OnClick="btnJxc_Click" Text="btnJxc" />
    <asp:TextBox ID="hidNOCode" runat="server" />
    <asp:Label ID="lblToop" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
</form>
</body>
</html>
