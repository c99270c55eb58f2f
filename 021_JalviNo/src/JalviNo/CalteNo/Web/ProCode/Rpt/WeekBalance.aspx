<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_WeekBalance" %>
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
    <asp:TextBox ID="txtweek" runat="server" />
    <asp:Label ID="lblError" runat="server"></asp:Label>
    <asp:Button ID="btnweekCount" runat="server" OnClick="btnweekCount_Click" Text="btnweekCount" />
    <asp:DropDownList ID="ddrbegin" runat="server" />
    <asp:DropDownList ID="ddrend" runat="server" />
    <asp:Label ID="lblweek" runat="server"></asp:Label>
    <asp:Button ID="btnWeek" runat="server" OnClick="btnWeek_Click" Text="btnWeek" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
</form>
</body>
</html>
