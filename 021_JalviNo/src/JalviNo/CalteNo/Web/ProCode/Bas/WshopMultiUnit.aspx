<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_WshopMultiUnit" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>多规格商品</title></head>
<body>
<form id="form1" runat="server">
    <h3>多规格商品</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <tc3:GridViewEx ID="gvList" runat="server" AutoGenerateColumns="False" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="unit_id" DataField="unit_id" HeaderText="规格编码" />
            <tc3:BoundFieldEx ColName="unit_name" DataField="unit_name" HeaderText="规格名称" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
            <tc3:BoundFieldEx ColName="item_count" DataField="item_count" HeaderText="商品数" />
        </Columns>
    </tc3:GridViewEx>
</form>
</body>
</html>
