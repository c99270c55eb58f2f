<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_MonthBalance" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>月结</title></head>
<body>
<form id="form1" runat="server">
    <h3>月结</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    机构：<asp:DropDownList ID="ddrbranch_no" runat="server" />
    月结期间：<asp:TextBox ID="txtmonth" runat="server" />
    <asp:Label ID="lblError" runat="server"></asp:Label>
    <asp:Button ID="btnmonthCount" runat="server" OnClick="btnmonthCount_Click" Text="btnmonthCount" Style="display: none" />
    开始日期：<asp:DropDownList ID="ddrbegin" runat="server" />
    截止日期：<asp:DropDownList ID="ddrend" runat="server" />
    月结日：<asp:Label ID="lblmonth" runat="server"></asp:Label>
    <asp:Button ID="btnMonth" runat="server" OnClick="btnMonth_Click" Text="月结" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <div id="divview" style="display: none">正在处理，请稍候……</div>
<script type="text/javascript">
    // 月结期间 on leaving its box (MonthBalance.aspx.cs Page_Load): a period is the year and the month, e.g.
    // 202610, whose month setBeginEndDate takes as 1 to 12.
    function checkYearMonth(value) {
        var m = /^(\d{4})(\d{1,2})$/.exec(trim(value));
        return !!m && Number(m[2]) >= 1 && Number(m[2]) <= 12;
    }
    // 月结: confirm the redo of a closed period (BeforeCheck), close it (MonthSum), show its message and its dates.
    function monthBalance() {
        var month = document.getElementById('txtmonth').value, branch = document.getElementById('ddrbranch_no').value;
        if (!ProCode_Rpt_MonthBalance.BeforeCheck(month, branch).value || confirm('该期间已经月结，是否重新月结？')) {
            var res = ProCode_Rpt_MonthBalance.MonthSum(month, document.getElementById('ddrbegin').value, document.getElementById('ddrend').value, branch), r = null;
            try { r = new Function('return ' + res.value)(); } catch (e) { }
            alert(res.error ? res.error.Message : r ? r.success : res.value);
            if (r) {
                document.getElementById('ddrbegin').options[0] = new Option(r.begin, r.begin);
                document.getElementById('ddrend').options[0] = new Option(r.end, r.end);
                document.getElementById('lblmonth').innerHTML = r.lblmonth;
            }
        }
        document.getElementById('divview').style.display = 'none';
        return false;
    }
</script>
</form>
</body>
</html>
