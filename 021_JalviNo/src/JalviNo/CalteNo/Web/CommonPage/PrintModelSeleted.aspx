<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_PrintModelSeleted" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>打印</title></head>
<body>
<link rel="stylesheet" href="<%= ResolveUrl("~/CSS/InComCSS.css") %>" />
<script src="<%= ResolveUrl("~/JS/jquery.min.js") %>"></script>
<script src="<%= ResolveUrl("~/JS/Common.js") %>"></script>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3><asp:Literal ID="ltlTitle" runat="server" Text="打印" /></h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    <asp:Label ID="lblTitle" runat="server">打印模板：</asp:Label>
    <asp:DropDownList ID="ddlModel_option" runat="server" OnSelectedIndexChanged="ddlModel_option_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="hidTransNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidFrmId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDefaultPrint" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDisplayHead" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDisplayPageSum" runat="server" Style="display: none" />
    <asp:Button ID="btnPrintView" runat="server" Text="预览" />
    <asp:Button ID="btnSetting" runat="server" Text="设置" />
    <asp:Button ID="btnPrint" runat="server" Text="打印" />
</form>
</body>
</html>
