<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_SheetTempScript" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>临时单据</title></head>
<body>
<form id="form1" runat="server">
    <h3>临时单据</h3>
    <asp:GridView ID="gvTempSheet" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvTempSheet_RowDataBound">
        <Columns>
            <asp:BoundField DataField="sheet_no" HeaderText="临时单号" />
            <asp:BoundField DataField="item_count" HeaderText="商品数" />
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
