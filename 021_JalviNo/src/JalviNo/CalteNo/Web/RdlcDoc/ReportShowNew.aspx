<%@ Page Language="C#" AutoEventWireup="true" Inherits="RdlcDoc_ReportShowNew" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>报表打印</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>报表打印</h3>
    <asp:Label ID="lbrdlcType" runat="server" Visible="false">打印类型：</asp:Label>
    <asp:DropDownList ID="rdlcType" runat="server" OnSelectedIndexChanged="rdlcType_SelectedIndexChanged" AutoPostBack="True" Visible="false">
        <asp:ListItem>普通单据</asp:ListItem>
        <asp:ListItem>投诉与保返</asp:ListItem>
        <asp:ListItem>多联打印</asp:ListItem>
        <asp:ListItem>多联打印2</asp:ListItem>
        <asp:ListItem>多联打印3</asp:ListItem>
        <asp:ListItem>多联打印4</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导出" />
    <asp:Button ID="Button2" runat="server" Text="打印" />
    <input type="text" id="hidPrintStatus" runat="server" style="display: none" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" />
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</form>
</body>
</html>
