<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Dcm_DYGuide" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>要货向导</title></head>
<body>
<form id="form1" runat="server">
    <h3>要货向导</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtlevel" runat="server" Text="1" Style="display: none" />
    <asp:TextBox ID="hidSHEET_NO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectedRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemBarcode" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectItemNOStr" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectIndexStr" runat="server" Style="display: none" />
    <asp:Image ID="Image8" runat="server" />
    <asp:Label ID="lblHead" runat="server">配送向导</asp:Label>
    <div id="DivSetup" runat="server"></div>
    <div>日期：<uc:UCCalendar ID="txtSaleDate" runat="server" /></div>
    <div>发货机构：<uc:UCBranchNo ID="txtBranchNO" runat="server" UCBaseType="Branch" /></div>
    <div>商品类别：<asp:TextBox ID="txtClassList" runat="server" />
    <asp:ImageButton ID="ImgGridMore" runat="server" /></div>
    <div>品牌：<asp:TextBox ID="txtBrandList" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" /></div>
    <div>供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" /></div>
    <asp:RadioButtonList ID="rdoCheck" runat="server">
        <asp:ListItem Selected="True">按库存存量指标要货</asp:ListItem>
        <asp:ListItem>按销量要货</asp:ListItem>
    </asp:RadioButtonList>
    <div id="DivSetup1" runat="server" visible="false"></div>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvDetail" runat="server" OnCellEdit="gvDetail_CellEdit" OnBind="gvDetail_Bind" AutoGenerateColumns="False"><Columns>
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="item_spec" DataField="item_spec" HeaderText="配送规格" />
        <tc3:BoundFieldEx ColName="valid_price" DataField="valid_price" HeaderText="配送价" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="现有库存" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="销售数量" />
        <tc3:BoundFieldEx ColName="large_qty" DataField="large_qty" HeaderText="大箱" />
        <tc3:EditCellField ColName="real_qty" DataField="real_qty" HeaderText="要货数量" />
        <tc3:BoundFieldEx ColName="sub_amt" DataField="sub_amt" HeaderText="金额" />
    </Columns></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvOrderList" runat="server" OnRowDataBound="gvOrderList_RowDataBound" OnBind="gvOrderList_Bind" AutoGenerateColumns="False"><Columns><tc3:HyperLinkFieldEx ColName="SHEET_NO" DataTextField="sheet_no" HeaderText="单号" /><tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="要货门店" /><tc3:BoundFieldEx ColName="d_branch_name" DataField="d_branch_name" HeaderText="发货机构" /><tc3:BoundFieldEx ColName="sheet_amt" DataField="sheet_amt" HeaderText="金额" /><tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" /><tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" /><tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" /></Columns></tc3:GridViewEx>
    <asp:Button ID="btnPre" runat="server" OnClick="btnPre_Click" Text="上一步" Visible="false" />
    <asp:Button ID="btnNext" runat="server" OnClick="btnNext_Click" Text="下一步" />
    <asp:Button ID="btnNextEnd" runat="server" OnClick="btnNextEnd_Click" Text="结束" Visible="false" />
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="删除" Visible="false" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" Visible="false" />
<script type="text/javascript">
    /* 删除 of the item list: some rows must be chosen (their numbers are in hidSelectIndexStr), and the user confirms. */
    function checkDetete() {
        var sel = document.getElementById('hidSelectIndexStr');
        if (!sel || sel.value === '') {
            alert('请选择要删除的数据');
            return false;
        }
        return confirm('确定要删除吗？');
    }
</script>
</form>
</body>
</html>
