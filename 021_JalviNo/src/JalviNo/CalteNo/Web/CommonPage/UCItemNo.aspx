<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCItemNo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>商品选择</h3>
    <div id="divDetail" runat="server"></div>
    <asp:Label ID="lblQuery" runat="server"></asp:Label>
    货号/品名：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <tc3:GridViewEx ID="gvItemNo" runat="server" OnBind="gvItemNo_Bind" OnRowDataBound="gvItemNo_RowDataBound" AutoGenerateColumns="False"><Columns><tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" /><tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" /><tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" /></Columns></tc3:GridViewEx>
</form>
</body>
</html>
