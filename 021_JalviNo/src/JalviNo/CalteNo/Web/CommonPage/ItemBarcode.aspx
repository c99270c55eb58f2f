<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ItemBarcode" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品条码选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>商品条码选择</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <tc3:GridViewEx ID="gvItembarcodeList" runat="server" AutoGenerateColumns="False">
        <Columns>
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="item_barcode" DataField="item_barcode" HeaderText="条码" />
            <tc3:BoundFieldEx ColName="modify_date" DataField="modify_date" HeaderText="修改日期" />
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
</form>
</body>
</html>
