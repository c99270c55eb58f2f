<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateStatus" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>礼券状态</title></head>
<body>
<form id="form1" runat="server">
    <h3>礼券状态</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    操作员：<asp:TextBox ID="txtOperIdAll" runat="server" />
    操作日期：<asp:TextBox ID="txtOperDateAll" runat="server" />
    状态：<asp:DropDownList ID="ddlStatusAll" runat="server"><asp:ListItem Value="1">正常</asp:ListItem><asp:ListItem Value="2">终止</asp:ListItem></asp:DropDownList>
    <br />有效期：<uc:UCCalendar ID="txtValidDateAll" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <br /><asp:Button ID="btnSaveCreate" runat="server" Text="保存" OnClientClick="return SaveStatus();" />
    <asp:Button ID="btnBackAll" runat="server" Text="返回" OnClientClick="window.close(); return false;" />
<script type="text/javascript">
    /* 保存: the chosen certificates take the status and dates through the page's ModifyData (which adds the end day's
       23:59:59 to the end date's day), then the layer closes. */
    function SaveStatus() {
        var v = function (id) { return _el(id).value; };
        var r = ProCode_Prc_GiftCertificateStatus.ModifyData(v('txtOperIdAll'), v('txtOperDateAll'), v('txtValidDateAll_txtBeginDate'),
            v('txtValidDateAll_txtEndDate').split(' ')[0], v('ddlStatusAll'), v('txtMemo'));
        alert(r.error ? r.error.Message : r.value);
        if (r.value == '修改成功！') window.close();
        return false;
    }
</script>
</form>
</body>
</html>
