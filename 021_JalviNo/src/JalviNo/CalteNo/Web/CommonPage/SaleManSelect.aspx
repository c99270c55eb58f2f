<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_SaleManSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>营业员选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>营业员选择</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" OnRowDataBound="gvItemList_RowDataBound" AutoGenerateColumns="False"><Columns><tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" /><tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="编号" /><tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="姓名" /></Columns></tc3:GridViewEx>
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="hidQuery" Style="display: none" />
</form>
</body>
</html>
