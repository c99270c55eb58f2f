<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemTaxNo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品税号</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品税号</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    导入文件：<asp:FileUpload ID="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" />
    <tc3:GridViewEx ID="gvOrderList" runat="server" data-selbox="hidItemN0" data-selcol="0" AutoGenerateColumns="false" OnBind="gvOrderList_Bind" OnRowDataBound="gvOrderList_RowDataBound"><Columns>
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="tax_no" DataField="tax_no" HeaderText="税收分类编号" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
    </Columns></tc3:GridViewEx>
    <asp:TextBox ID="hidItemN0" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    关键字：<asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导入" />
</form>
</body>
</html>
