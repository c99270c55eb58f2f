<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ValueTendSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>储值项目选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>储值项目选择</h3>
    <tc3:GridViewEx ID="gvVipTendInfo" runat="server" OnBind="gvVipTendInfo_Bind" OnRowDataBound="gvVipTendInfo_RowDataBound"></tc3:GridViewEx>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="查询" />
<script type="text/javascript">
    /* A clicked row's stored-value item (cardTendId) goes back to the opener, whose button (btnClientId) is then pressed
       to take it. */
    function ClsRowSelect(cardTendId, btnClientId) {
        var opener = Doc.parentModalDialog();
        window.returnValue = cardTendId;
        window.close(function () {
            var button = btnClientId && opener !== window ? opener.document.getElementById(btnClientId) : null;
            if (button) button.click();
        });
    }
</script>
</form>
</body>
</html>
