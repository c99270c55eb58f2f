<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_WeekBalance" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>周结</title></head>
<body>
<form id="form1" runat="server">
    <h3>周结</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    机构：<asp:DropDownList ID="ddrbranch_no" runat="server" />
    周结期间：<asp:TextBox ID="txtweek" runat="server" />
    <asp:Label ID="lblError" runat="server"></asp:Label>
    <asp:Button ID="btnweekCount" runat="server" OnClick="btnweekCount_Click" Text="btnweekCount" Style="display: none" />
    开始日期：<asp:DropDownList ID="ddrbegin" runat="server" />
    截止日期：<asp:DropDownList ID="ddrend" runat="server" />
    周结方式：<asp:Label ID="lblweek" runat="server"></asp:Label>
    <asp:Button ID="btnWeek" runat="server" OnClick="btnWeek_Click" Text="周结" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <div id="divview" style="display: none">正在处理，请稍候……</div>
<script type="text/javascript">
    // 周结期间 on leaving its box (Rpt_WeekBalance.aspx.cs Page_Load): a period is the year and the week of
    // the year, e.g. 202645 (as the page fills it), the week 1 to 53.
    function checkYearWeek(value) {
        var m = /^(\d{4})(\d{1,2})$/.exec(trim(value));
        return !!m && Number(m[2]) >= 1 && Number(m[2]) <= 53;
    }
</script>
</form>
</body>
</html>
