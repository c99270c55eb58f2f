<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_PromotionSelectItem" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品选择</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品选择</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="确定" />
    <asp:GridView ID="gvItemList" runat="server" AutoGenerateColumns="False" DataKeyNames="item_no">
        <Columns>
            <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkItem" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="item_no" HeaderText="编码" />
            <asp:BoundField DataField="item_name" HeaderText="名称" />
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
