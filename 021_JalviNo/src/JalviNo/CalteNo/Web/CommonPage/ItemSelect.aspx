<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ItemSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>商品选择</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    分类：<asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:CheckBox ID="cbOutItem" runat="server" OnCheckedChanged="cbOutItem_CheckedChanged" AutoPostBack="True" Text="查询外部商品" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <asp:Button ID="btnInsert" runat="server" Text="新增" Visible="false" />
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <tc3:GridViewEx ID="gvItemList" runat="server" data-selbox="hidPreItem" data-selcol="2" OnBind="gvItemList_Bind" OnCellEdit="gvItemList_CellEdit" OnRowDataBound="gvItemList_OnRowDataBound" AutoGenerateColumns="False">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chkItem" HeaderText="选择" />
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="进价" />
            <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="库存" />
            <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidSelectAllFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:HiddenField ID="hidRowCount" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
    <asp:Button ID="btnSelectAll" runat="server" OnClick="btnSelectAllEvent" Text="全选" />
    <input type="button" id="btnOK" value="确定" onclick="parent.close()" />
</form>
</body>
</html>
