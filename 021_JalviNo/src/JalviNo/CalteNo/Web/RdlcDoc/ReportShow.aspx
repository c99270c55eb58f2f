<%@ Page Language="C#" AutoEventWireup="true" Inherits="RdlcDoc_ReportShow" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="lbrdlcType" runat="server"></asp:Label>
    <asp:DropDownList ID="rdlcType" runat="server" OnSelectedIndexChanged="rdlcType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="Button1" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <input type="text" id="hidPrintStatus" runat="server" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" />
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
