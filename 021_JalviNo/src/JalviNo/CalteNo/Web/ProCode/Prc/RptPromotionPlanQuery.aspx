<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptPromotionPlanQuery" MasterPageFile="~/ProCode/RptPage.master" Title="促销方案查询" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    促销单号：<asp:TextBox ID="txtSheetNo" runat="server" />
    货号：<asp:TextBox ID="txtItemNo" runat="server" />
    类别：<uc:UCBaseCode ID="ucClsNo" runat="server" UCBaseType="ItemCls" />
    品牌：<uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" />
    促销规则：<uc:UCBaseCode ID="ucPlanRule" runat="server" />
    促销范围：<uc:UCBaseCode ID="ucPlanRange" runat="server" />
    <asp:CheckBox ID="chkStop" runat="server" Text="含已终止" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind" OnRowDataBound="gvRpt_RowDataBound">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="plan_no" DataTextField="plan_no" HeaderText="方案编号" />
        <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
        <tc3:BoundFieldEx ColName="rule_describe" DataField="rule_describe" HeaderText="促销规则" />
        <tc3:BoundFieldEx ColName="range_flag" DataField="range_flag" HeaderText="范围" />
        <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
        <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
        <tc3:BoundFieldEx ColName="vip_type" DataField="vip_type" HeaderText="会员类型" />
        <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核状态" />
        <tc3:BoundFieldEx ColName="row_IDNO" DataField="row_IDNO" HeaderText="行号" />
        <tc3:BoundFieldEx ColName="rule_para" DataField="rule_para" HeaderText="促销对象" />
        <tc3:BoundFieldEx ColName="rule_val" DataField="rule_val" HeaderText="促销值" />
        <tc3:BoundFieldEx ColName="stop_flag" DataField="stop_flag" HeaderText="终止" />
        <tc3:BoundFieldEx ColName="oper_man" DataField="oper_man" HeaderText="制单人" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="制单日期" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
