<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_RptBranchSaleRank" MasterPageFile="~/ProCode/RptPage.master" Title="门店销售排名" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    月份：<asp:TextBox ID="txtDate" runat="server" />
    门店：<uc:UCBranchNo ID="ucbranchNo" runat="server" UCBaseType="Branch" />
    区域：<uc:UCBaseCode ID="ucBrachArea" runat="server" UCBaseType="BranchArea" />
    <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" Text="生成排名" />
    <asp:Label ID="lblnewdate" runat="server"></asp:Label>
    <asp:HiddenField ID="hidRowClickFlag" runat="server" />
    <asp:HiddenField ID="hidNo" runat="server" />
    <asp:HiddenField ID="hidSelectRowNum" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind" OnRowDataBound="gvRpt_RowDataBound">
    <Columns>
        <tc3:BoundFieldEx ColName="rank_no" DataField="rank_no" HeaderText="排名" />
        <tc3:HyperLinkFieldEx ColName="branch_no" DataTextField="branch_no" HeaderText="门店编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:BoundFieldEx ColName="sale_qty" DataField="sale_qty" HeaderText="销售数量" IsSum="true" />
        <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="销售金额" IsSum="true" />
        <tc3:BoundFieldEx ColName="avg_profit_amt" DataField="avg_profit_amt" HeaderText="毛利额" IsSum="true" />
        <tc3:BoundFieldEx ColName="bill_count" DataField="bill_count" HeaderText="客单数" IsSum="true" />
        <tc3:BoundFieldEx ColName="ao_amt" DataField="ao_amt" HeaderText="客单价" />
        <tc3:BoundFieldEx ColName="avg_rate" DataField="avg_rate" HeaderText="毛利率" IsSum="true" />
        <tc3:BoundFieldEx ColName="day_qty" DataField="day_qty" HeaderText="日均客流" />
        <tc3:BoundFieldEx ColName="avg_sale_price" DataField="avg_sale_price" HeaderText="平均售价" />
        <tc3:BoundFieldEx ColName="sale_area_amt" DataField="sale_area_amt" HeaderText="坪效" />
        <tc3:BoundFieldEx ColName="thismonth_rat" DataField="thismonth_rat" HeaderText="环比" />
        <tc3:BoundFieldEx ColName="samemonth_rat" DataField="samemonth_rat" HeaderText="同比" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
