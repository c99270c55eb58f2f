<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptPromotionQuery" MasterPageFile="~/ProCode/RptPage.master" Title="促销查询" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    促销单号：<asp:TextBox ID="txtSheetNo" runat="server" />
    门店：<uc:UCBranchNo ID="txtBranch" runat="server" UCBaseType="Branch" />
    供应商：<uc:UCBaseCode ID="ucSupplier" runat="server" UCBaseType="Supplier" />
    货号：<asp:TextBox ID="txtItemNo" runat="server" />
    类别：<uc:UCBaseCode ID="ucClsNo" runat="server" UCBaseType="ItemCls" />
    品牌：<uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind" OnRowDataBound="gvRpt_RowDataBound">
    <Columns>
        <tc3:BoundFieldEx ColName="flow_no" DataField="flow_no" HeaderText="流水号" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
        <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
        <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="sell_way" DataField="sell_way" HeaderText="销售方式" />
        <tc3:BoundFieldEx ColName="source_price" DataField="source_price" HeaderText="原价" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="售价" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="数量" IsSum="true" />
        <tc3:BoundFieldEx ColName="sale_money" DataField="sale_money" HeaderText="金额" IsSum="true" />
        <tc3:BoundFieldEx ColName="pref_amt" DataField="pref_amt" HeaderText="优惠金额" IsSum="true" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="会员卡号" />
        <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="收银员" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="销售时间" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
