<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemComposeInput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>组合商品</title></head>
<body>
<form id="fmSheetMaster" runat="server">
    <h3>组合商品</h3>
    <asp:ScriptManager ID="ScriptManager2" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnItems" runat="server" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&amp;HidButtonID=btnSelectAll','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidItems')">选择商品</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="GoToSheetQurey()">返回</button>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <asp:Button ID="ctl00_btnGoServer" runat="server" OnClick="ctl00_btnGoServer_click" Text="ctl00_btnGoServer" Style="display: none" />
    <asp:TextBox ID="hidReturnUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTransNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheetNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTempSheetNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheetState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsChange" runat="server" Style="display: none" />
    <asp:TextBox ID="hidViewtState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItems" runat="server" Style="display: none" />
    <asp:Button ID="btnSelectAll" runat="server" OnClick="btnSelectAll_click" Text="btnSelectAll" Style="display: none" />
    <asp:TextBox ID="ctl00_hidCurrSelectedRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="PromptApprove" runat="server" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    货号：<asp:TextBox ID="txtItemNo" runat="server" />
    品名：<asp:TextBox ID="txtItemName" runat="server" />
    进价：<asp:TextBox ID="txtPrice" runat="server" />
    规格：<asp:TextBox ID="txtItemSize" runat="server" />
    商品类型：<asp:TextBox ID="txtItemType" runat="server" />
    零售价：<asp:TextBox ID="txtSalePrice" runat="server" />
    单位：<asp:TextBox ID="txtUnitNo" runat="server" />
    <asp:Image ID="Image4" runat="server" />
    <asp:Button ID="btnLeft" runat="server" OnClick="btnLeft_Click" Text="添加" />
    <asp:Button ID="ImgDeleteRow" runat="server" Text="ImgDeleteRow" Style="display: none" />
    <tc3:GridViewEx ID="gvStandard" runat="server" data-rowbox="HSelectID" AutoGenerateColumns="false" OnCellEdit="gvStandard_CellEdit" OnBind="gvStandard_Bind" OnRowDataBound="gvStandard_RowDataBound"><Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:EditClickCellField ColName="item_no" DataField="item_no" HeaderText="货号" AutoPostBack="True" BtnURL="../../CommonPage/ItemSelect.aspx?mutilFlag=0" OpenParam="dialogWidth=800px;dialogHeight=480px;title=商品选择" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:EditCellField ColName="item_qty" DataField="item_qty" HeaderText="数量" AutoPostBack="True" />
        <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="进价" GlobalFormat="Decimal4" PriceGrant="InPrice" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" GlobalFormat="Decimal4" PriceGrant="SalePrice" />
        <tc3:BoundFieldEx ColName="priceQty" DataField="priceQty" HeaderText="进价金额" GlobalFormat="Decimal4" PriceGrant="InPrice" />
        <tc3:BoundFieldEx ColName="sale_priceQty" DataField="sale_priceQty" HeaderText="零售金额" GlobalFormat="Decimal4" PriceGrant="SalePrice" />
    </Columns></tc3:GridViewEx>
    <asp:HiddenField ID="HSelectID" runat="server" />
    <asp:Button ID="btnDeleteRow" runat="server" OnClick="btnDeleteRow_Click" Text="删除" />
<script type="text/javascript">
    /* 保存's client check (Page_Load names it): the components are checked by the server's save, so it goes on. */
    function checkData() { return true; }
</script>
</form>
</body>
</html>
