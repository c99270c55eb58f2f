<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ItemClsSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>请选择商品类别</title></head>
<body>
<form id="form1" runat="server">
    <h3>请选择商品类别</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:Button ID="btnInsert" runat="server" Text="新增" Visible="false" />
    <asp:Button ID="btnOK1" runat="server" Text="确定" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" OnSorting="gvItemList_Sorting" OnPageIndexChanging="gvItemList_PageIndexChanging" OnRowDataBound="gvItemList_RowDataBound" AutoGenerateColumns="False"><Columns><tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" /><tc3:BoundFieldEx ColName="item_clsno" DataField="item_clsno" HeaderText="编码" /><tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="名称" /></Columns></tc3:GridViewEx>
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" Style="display: none" />
    <asp:TextBox ID="hidflg" runat="server" Style="display: none" />
    <asp:TextBox ID="txtItemNO" runat="server" Style="display: none" />
    <asp:TextBox ID="txtPageName" runat="server" Style="display: none" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" Style="display: none" />
</form>
</body>
</html>
