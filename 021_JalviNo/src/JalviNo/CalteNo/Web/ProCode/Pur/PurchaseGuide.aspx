<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Pur_PurchaseGuide" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCOperDate ID="txtBranchDate" runat="server" />
    <uc:UCCalendar ID="txtSaleDate" runat="server" />
    <asp:RadioButtonList ID="rdoCheck" runat="server" OnSelectedIndexChanged="rdoCheck_SelectedIndexChanged" AutoPostBack="True">
        <asp:ListItem Selected="True">按库存存量指标采购</asp:ListItem>
        <asp:ListItem>按分店要货量采购</asp:ListItem>
        <asp:ListItem>按销量采购</asp:ListItem>
        <asp:ListItem>按批发订单采购</asp:ListItem>
        <asp:ListItem>按补货分析采购</asp:ListItem>
        <asp:ListItem>手工输入</asp:ListItem>
    </asp:RadioButtonList>
    <asp:TextBox ID="hidSHEET_NO" runat="server" />
    <tc3:GridViewEx ID="gvOrderList" runat="server" OnBind="gvOrderList_Bind" OnRowDataBound="gvOrderList_RowDataBound"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvDetail" runat="server" AutoGenerateColumns="false" OnBind="gvDetail_Bind" OnCellEdit="gvDetail_CellEdit"><Columns>
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:EditCellField ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:EditCellField ColName="main_supcusts" DataField="main_supcusts" HeaderText="主供编号" />
        <tc3:BoundFieldEx ColName="main_supcust" DataField="main_supcust" HeaderText="主供名称" />
        <tc3:BoundFieldEx ColName="purchase_spec" DataField="purchase_spec" HeaderText="采购规格" />
        <tc3:BoundFieldEx ColName="tax" DataField="tax" HeaderText="税率" />
        <tc3:BoundFieldEx ColName="pur_type" DataField="pur_type" HeaderText="采购方式" />
        <tc3:BoundFieldEx ColName="valid_price" DataField="valid_price" HeaderText="进价" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="参考成本价" />
        <tc3:BoundFieldEx ColName="real_qty" DataField="real_qty" HeaderText="现有库存" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="销售日均" />
        <tc3:EditCellField ColName="qty" DataField="qty" HeaderText="采购数量" />
        <tc3:EditCellField ColName="large_qty" DataField="large_qty" HeaderText="大箱" />
        <tc3:BoundFieldEx ColName="allstock_qty" DataField="allstock_qty" HeaderText="合计库存" />
        <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="订货机构库存" />
        <tc3:BoundFieldEx ColName="sub_amt" DataField="sub_amt" HeaderText="金额" />
    </Columns></tc3:GridViewEx>
    <asp:CheckBox ID="cbxJC" runat="server" />
    <tc3:GridViewEx ID="gvRptAnalysis" runat="server" OnBind="gvRptAnalysis_Bind" OnRowDataBound="gvRptAnalysis_RowDataBound" OnCellEdit="gvRptAnalysis_CellEdit"></tc3:GridViewEx>
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:CheckBox ID="cbOrderByBranch" runat="server" />
    <asp:Button ID="btnNextEnd" runat="server" OnClick="btnNextEnd_Click" Text="btnNextEnd" />
    <asp:HiddenField ID="hideSelectTimes" runat="server" />
    <input type="text" id="hideFileName" runat="server" />
    <asp:FileUpload ID="fileUploadItemNo2" runat="server" />
    <asp:TextBox ID="hidGiftNo" runat="server" />
    <asp:HiddenField ID="hidNewStock" runat="server" />
    <asp:HiddenField ID="hidInfo" runat="server" />
    <asp:CheckBox ID="cbNoBranchStock" runat="server" />
    <asp:CheckBox ID="cbTakeIntege" runat="server" />
    <asp:Label ID="lblHead" runat="server"></asp:Label>
    <asp:TextBox ID="txtClassList" runat="server" />
    <asp:TextBox ID="txtBrandList" runat="server" />
    <asp:TextBox ID="txtBranchList" runat="server" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <img id="txtBranchImg" runat="server" alt="" />
    <asp:Button ID="btnNext" runat="server" OnClick="btnNext_Click" Text="btnNext" />
    <asp:Button ID="btnPre" runat="server" OnClick="btnPre_Click" Text="btnPre" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <div id="DivSetup" runat="server"></div>
    <div id="DivSetup1" runat="server"></div>
    <button type="button" id="btnDelect" runat="server" OnServerClick="btnDelect_Click">btnDelect</button>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <asp:TextBox ID="txtlevel" runat="server" />
    <asp:Button ID="btnSupcust" runat="server" Text="btnSupcust" />
    <asp:Button ID="btnAdjustStock" runat="server" Text="btnAdjustStock" />
    <div id="importDiv" runat="server"></div>
    <div id="importDivmsg" runat="server"></div>
    <asp:TextBox ID="hidSelSupcustNo" runat="server" />
    <asp:TextBox ID="hidSelSupcustName" runat="server" />
    <asp:Button ID="btnImportItemNo" runat="server" OnClick="btnImportItemNo_Click" Text="btnImportItemNo" />
    <asp:Button ID="lbitem_barcode" runat="server" OnClick="lbitem_barcode_Click" Text="lbitem_barcode" />
    <asp:Button ID="hidBtnSelSupcustChange" runat="server" OnClick="hidBtnSelSupcustChange_Click" Text="hidBtnSelSupcustChange" />
</form>
</body>
</html>
