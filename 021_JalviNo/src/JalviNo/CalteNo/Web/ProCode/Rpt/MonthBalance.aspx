<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_MonthBalance" %>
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
    <asp:TextBox ID="txtmonth" runat="server" />
    <asp:Label ID="lblError" runat="server"></asp:Label>
    <asp:Button ID="btnmonthCount" runat="server" OnClick="btnmonthCount_Click" Text="btnmonthCount" />
    <asp:DropDownList ID="ddrbegin" runat="server" />
    <asp:DropDownList ID="ddrend" runat="server" />
    <asp:Label ID="lblmonth" runat="server"></asp:Label>
    <asp:Button ID="btnMonth" runat="server" OnClick="btnMonth_Click" Text="btnMonth" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
</form>
</body>
</html>
