<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ItemBatchSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品批次选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>商品批次选择</h3>
    <asp:Button ID="btnSelectAll" runat="server" OnClick="btnSelectAllEvent" Text="全选" />
    <asp:CheckBox ID="chSelectF" runat="server" Text="只显示有库存的批次" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" OnCellEdit="gvItemList_CellEdit" OnRowDataBound="gvItemList_OnRowDataBound" AutoGenerateColumns="False">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chkItem" HeaderText="选择" />
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="item_barcode" DataField="item_barcode" HeaderText="批次" />
            <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="库存" />
            <tc3:BoundFieldEx ColName="produce_date" DataField="produce_date" HeaderText="生产日期" />
            <tc3:BoundFieldEx ColName="valid_date" DataField="valid_date" HeaderText="有效期" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidRowCount" runat="server" />
    <asp:HiddenField ID="hidSelectAllFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    批次：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
</form>
</body>
</html>
