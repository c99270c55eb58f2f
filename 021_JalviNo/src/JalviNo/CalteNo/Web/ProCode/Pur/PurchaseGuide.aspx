<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Pur_PurchaseGuide" Title="采购向导" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>采购向导</h3>
    要货日期：<uc:UCOperDate ID="txtBranchDate" runat="server" />
    销售日期：<uc:UCCalendar ID="txtSaleDate" runat="server" />
    采购方式：<asp:RadioButtonList ID="rdoCheck" runat="server" OnSelectedIndexChanged="rdoCheck_SelectedIndexChanged" AutoPostBack="True">
        <asp:ListItem Selected="True">按库存存量指标采购</asp:ListItem>
        <asp:ListItem>按分店要货量采购</asp:ListItem>
        <asp:ListItem>按销量采购</asp:ListItem>
        <asp:ListItem>按批发订单采购</asp:ListItem>
        <asp:ListItem>按补货分析采购</asp:ListItem>
        <asp:ListItem>手工输入</asp:ListItem>
    </asp:RadioButtonList>
    <asp:TextBox ID="hidSHEET_NO" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvOrderList" runat="server" AutoGenerateColumns="false" OnBind="gvOrderList_Bind" OnRowDataBound="gvOrderList_RowDataBound"><Columns>
        <tc3:HyperLinkFieldEx ColName="SHEET_NO" DataTextField="sheet_no" HeaderText="单号" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:BoundFieldEx ColName="supcust_no" DataField="supcust_no" HeaderText="供应商编号" />
        <tc3:BoundFieldEx ColName="sup_name" DataField="sup_name" HeaderText="供应商名称" />
        <tc3:BoundFieldEx ColName="sheet_amt" DataField="sheet_amt" HeaderText="单据金额" />
        <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
        <tc3:BoundFieldEx ColName="valid_date" DataField="valid_date" HeaderText="有效日期" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvDetail" runat="server" data-selbox="hidGiftNo" data-selcol="-1" AutoGenerateColumns="false" OnBind="gvDetail_Bind" OnCellEdit="gvDetail_CellEdit"><Columns>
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
        <tc3:TemplateFieldEx ColName="row_no" HeaderText="行号"><ItemTemplate><asp:LinkButton ID="lbitem_barcode" runat="server" OnClick="lbitem_barcode_Click" Text='<%# Container.DataItemIndex + 1 + ((EVMETOR.WebControl.GridViewEx)((Control)Container).NamingContainer).BoundOffset %>' /></ItemTemplate></tc3:TemplateFieldEx>
    </Columns></tc3:GridViewEx>
    <asp:CheckBox ID="cbxJC" runat="server" Text="扣减总部库存" />
    <tc3:GridViewEx ID="gvRptAnalysis" runat="server" data-selbox="hidGiftNo" data-selcol="-1" AutoGenerateColumns="false" OnBind="gvRptAnalysis_Bind" OnRowDataBound="gvRptAnalysis_RowDataBound" OnCellEdit="gvRptAnalysis_CellEdit"><Columns>
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:EditCellField ColName="main_supcust" DataField="main_supcust" HeaderText="主供编号" />
        <tc3:BoundFieldEx ColName="sup_name" DataField="sup_name" HeaderText="主供名称" />
        <tc3:BoundFieldEx ColName="po_cycle" DataField="po_cycle" HeaderText="采购周期" />
        <tc3:BoundFieldEx ColName="purchase_spec" DataField="purchase_spec" HeaderText="采购规格" />
        <tc3:BoundFieldEx ColName="valid_price" DataField="valid_price" HeaderText="进价" />
        <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="现有库存" />
        <tc3:EditCellField ColName="qty" DataField="qty" HeaderText="采购数量" />
        <tc3:EditCellField ColName="large_qty" DataField="large_qty" HeaderText="大箱" />
        <tc3:BoundFieldEx ColName="sub_amt" DataField="sub_amt" HeaderText="金额" />
        <tc3:TemplateFieldEx ColName="row_no" HeaderText="行号" ColFlag="1" />
    </Columns></tc3:GridViewEx>
    分店仓库：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" Visible="false" />
    <asp:CheckBox ID="cbOrderByBranch" runat="server" Text="各分店独立生成采购订单" Visible="false" />
    <asp:Button ID="btnNextEnd" runat="server" OnClick="btnNextEnd_Click" Text="生成订单" Visible="false" />
    <asp:HiddenField ID="hideSelectTimes" runat="server" />
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    导入文件：<asp:FileUpload ID="fileUploadItemNo2" runat="server" onchange="takeFileName(this, 'hideFileName'); document.getElementById('ctl00_MPContent_hideSelectTimes').value = '1';" />
    <asp:TextBox ID="hidGiftNo" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidNewStock" runat="server" />
    <asp:HiddenField ID="hidInfo" runat="server" />
    <asp:CheckBox ID="cbNoBranchStock" runat="server" Text="不考虑分店库存" />
    <asp:CheckBox ID="cbTakeIntege" runat="server" Text="大箱数向上取整" />
    <asp:Label ID="lblHead" runat="server">采购向导</asp:Label>
    商品类别：<asp:TextBox ID="txtClassList" runat="server" />
    品牌：<asp:TextBox ID="txtBrandList" runat="server" />
    机构：<asp:TextBox ID="txtBranchList" runat="server" />
    供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <img id="txtBranchImg" runat="server" alt="" />
    <asp:Button ID="btnNext" runat="server" OnClick="btnNext_Click" Text="下一步" />
    <asp:Button ID="btnPre" runat="server" OnClick="btnPre_Click" Text="上一步" Visible="false" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" Visible="false" />
    <div id="DivSetup" runat="server"></div>
    <div id="DivSetup1" runat="server" visible="false"></div>
    <button type="button" id="btnDelect" runat="server" OnServerClick="btnDelect_Click" visible="false">删除</button>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click" visible="false">新增</button>
    <asp:TextBox ID="txtlevel" runat="server" Text="1" Style="display: none" />
    <asp:Button ID="btnSupcust" runat="server" Text="批量修改供应商" Visible="false" OnClientClick="OpenQueryWindow5('', '../../CommonPage/SupcustSelect.aspx?UCBaseType=Supplier&amp;PageName=Purchase&amp;txtNO=' + _el('hidSelSupcustNo').id + '&amp;txtName=' + _el('hidSelSupcustName').id + '&amp;HidButtonID=' + _el('hidBtnSelSupcustChange').id); return false;" />
    <asp:Button ID="btnAdjustStock" runat="server" Text="调整库存" Visible="false" />
    <div id="importDiv" runat="server" visible="false"></div>
    <div id="importDivmsg" runat="server" visible="false"></div>
    <asp:TextBox ID="hidSelSupcustNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelSupcustName" runat="server" Style="display: none" />
    <asp:Button ID="btnImportItemNo" runat="server" OnClick="btnImportItemNo_Click" Text="导入" />
    <asp:Button ID="hidBtnSelSupcustChange" runat="server" OnClick="hidBtnSelSupcustChange_Click" Text="hidBtnSelSupcustChange" Style="display: none" />
</asp:Content>
