<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ValueTendItemSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>储值项目选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>储值项目选择</h3>
    <tc3:GridViewEx ID="gvVipTendInfo" runat="server" OnBind="gvVipTendInfo_Bind" OnRowDataBound="gvVipTendInfo_RowDataBound"></tc3:GridViewEx>
<script type="text/javascript">
    /* A clicked row's stored-value item (cardTendId) goes back to the detail row's item box (txtClientId), which the
       opener's PopWindow fills with it. */
    function ClsRowSelect(txtClientId, cardTendId) {
        retToParent(cardTendId);
    }
</script>
</form>
</body>
</html>
