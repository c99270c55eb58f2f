<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_JxcBalance" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>进销存日报表</title></head>
<body>
<form id="form1" runat="server">
    <h3>进销存日报表</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    机构：<asp:DropDownList ID="ddrbranch_no" runat="server" />
    重算开始日期：<input type="text" id="txtRERUN_DATE" runat="server" />
    <asp:Button ID="btnJxc" runat="server" OnClick="btnJxc_Click" Text="重算" />
    <asp:TextBox ID="hidNOCode" runat="server" Style="display: none" />
    <asp:Label ID="lblToop" runat="server" Visible="false">提示：</asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <div id="divview" style="display: none">正在处理，请稍候……</div>
</form>
</body>
</html>
