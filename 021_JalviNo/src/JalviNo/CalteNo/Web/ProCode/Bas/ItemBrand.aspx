<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemBrand" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品品牌</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品品牌</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemBrand" runat="server" OnSelectedNodeChanged="TVItemBrand_SelectedNodeChanged" />
    品牌编码：<asp:TextBox ID="txtBrandNo" runat="server" />
    品牌名称：<asp:TextBox ID="txtBrandName" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" OnClientClick="return confirm('确认删除本条记录吗?');" />
    <tc3:GridViewEx ID="gvItemBrand" runat="server" AutoGenerateColumns="False" OnBind="gvItemBrand_Bind" OnRowDataBound="gvItemBrand_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="item_brand" DataField="item_brand" HeaderText="品牌编码" />
            <tc3:BoundFieldEx ColName="item_brandname" DataField="item_brandname" HeaderText="品牌名称" />
        </Columns>
    </tc3:GridViewEx>
</form>
</body>
</html>
