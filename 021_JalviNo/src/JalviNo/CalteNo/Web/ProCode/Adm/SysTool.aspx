<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_SysTool" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统工具</title></head>
<body>
<form id="form1" runat="server">
    <h3>系统工具</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <ul id="toolList"></ul>
<script type="text/javascript">
    /* The sheets waiting for this operator, as the page method GetToolMenu answers them: each opens its page. */
    (function () {
        var x = new XMLHttpRequest();
        x.open('POST', 'SysTool.aspx/GetToolMenu', false);
        x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        x.send('{}');
        JSON.parse(JSON.parse(x.responseText).d).forEach(function (t) {
            var a = document.createElement('a');
            a.href = t.MenuUrl;
            a.textContent = t.MenuName + (t.IsShowNum ? '(' + t.MsgNum + ')' : '');
            document.getElementById('toolList').appendChild(document.createElement('li')).appendChild(a);
        });
    })();
</script>
</form>
</body>
</html>
