<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ValueTendSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>储值项目选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>储值项目选择</h3>
    <tc3:GridViewEx ID="gvVipTendInfo" runat="server" AutoGenerateColumns="False" OnBind="gvVipTendInfo_Bind" OnRowDataBound="gvVipTendInfo_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="sheet_no" DataField="sheet_no" HeaderText="单号" />
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员ID" />
            <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="会员卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核标志" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作时间" />
            <tc3:BoundFieldEx ColName="comments" DataField="comments" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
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
