<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_PrintModelSeleted" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<link rel="stylesheet" href="<%= ResolveUrl("~/CSS/InComCSS.css") %>" />
<script src="<%= ResolveUrl("~/JS/jquery.min.js") %>"></script>
<script src="<%= ResolveUrl("~/JS/Common.js") %>"></script>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Literal ID="ltlTitle" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:DropDownList ID="ddlModel_option" runat="server" OnSelectedIndexChanged="ddlModel_option_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="hidTransNo" runat="server" />
    <asp:TextBox ID="hidFrmId" runat="server" />
    <asp:TextBox ID="hidDefaultPrint" runat="server" />
    <asp:TextBox ID="hidDisplayHead" runat="server" />
    <asp:TextBox ID="hidDisplayPageSum" runat="server" />
    <asp:Button ID="btnPrintView" runat="server" Text="btnPrintView" />
    <asp:Button ID="btnSetting" runat="server" Text="btnSetting" />
    <asp:Button ID="btnPrint" runat="server" Text="btnPrint" />
</form>
</body>
</html>
