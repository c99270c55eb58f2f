<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemClass" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品类别</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品类别</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemCls" runat="server" OnSelectedNodeChanged="TVItemCls_SelectedNodeChanged" />
    类别编码：<asp:TextBox ID="txtClsNo" runat="server" />
    类别名称：<asp:TextBox ID="txtClsName" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" OnClientClick="return confirm('确认删除本条记录吗?');" />
    <tc3:GridViewEx ID="gvItemCls" runat="server" AutoGenerateColumns="False" OnBind="gvItemCls_Bind" OnRowDataBound="gvItemCls_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="item_clsno" DataField="item_clsno" HeaderText="类别编码" />
            <tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别名称" />
        </Columns>
    </tc3:GridViewEx>
</form>
</body>
</html>
