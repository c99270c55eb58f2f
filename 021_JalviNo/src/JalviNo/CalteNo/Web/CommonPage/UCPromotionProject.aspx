<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCPromotionProject" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>促销方案选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>促销方案选择</h3>
    <tc3:GridViewEx ID="gvBaseCode" runat="server" OnBind="gvBaseCode_Bing" OnRowDataBound="gvBaseCode_RowDataBound" OnSorting="gvBaseCode_Sorting" OnPageIndexChanging="gvBaseCode_PageIndexChanging" AutoGenerateColumns="False">
        <Columns>
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
            <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="rule_describe" DataField="rule_describe" HeaderText="促销规则" />
        </Columns>
    </tc3:GridViewEx>
    方案编号/名称：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" />
</form>
</body>
</html>
