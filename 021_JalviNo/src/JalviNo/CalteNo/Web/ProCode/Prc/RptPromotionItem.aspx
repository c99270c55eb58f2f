<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptPromotionItem" MasterPageFile="~/ProCode/RptPage.master" Title="促销商品查询" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    查询方式：<asp:RadioButtonList ID="rdbType" runat="server" OnSelectedIndexChanged="rdbType_SelectedIndexChanged" AutoPostBack="True">
        <asp:ListItem Value="1" Selected="True">方案按商品</asp:ListItem>
        <asp:ListItem Value="2">方案按类别</asp:ListItem>
        <asp:ListItem Value="3">方案按品牌</asp:ListItem>
        <asp:ListItem Value="4">方案全部</asp:ListItem>
        <asp:ListItem Value="5">方案按商品类别/品牌</asp:ListItem>
    </asp:RadioButtonList>
    促销单号：<asp:TextBox ID="txtSheetNo" runat="server" />
    门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    货号：<asp:TextBox ID="txtItemNo" runat="server" />
    类别：<uc:UCBaseCode ID="ucClsNo" runat="server" UCBaseType="ItemCls" />
    品牌：<uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" />
    <asp:ImageButton ID="imgBtnItem" runat="server" AlternateText="商品选择" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt1" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
        <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
        <tc3:BoundFieldEx ColName="rule_no" DataField="rule_no" HeaderText="促销规则" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="销售数量" />
        <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="销售金额" />
        <tc3:BoundFieldEx ColName="source_amt" DataField="source_amt" HeaderText="原价金额" />
        <tc3:BoundFieldEx ColName="pref_amt" DataField="pref_amt" HeaderText="优惠金额" />
        <tc3:BoundFieldEx ColName="profit_amt" DataField="profit_amt" HeaderText="毛利" />
    </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt2" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
        <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
        <tc3:BoundFieldEx ColName="rule_no" DataField="rule_no" HeaderText="促销规则" />
        <tc3:BoundFieldEx ColName="item_clsno" DataField="item_clsno" HeaderText="类别" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="销售数量" />
        <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="销售金额" />
        <tc3:BoundFieldEx ColName="source_amt" DataField="source_amt" HeaderText="原价金额" />
        <tc3:BoundFieldEx ColName="pref_amt" DataField="pref_amt" HeaderText="优惠金额" />
        <tc3:BoundFieldEx ColName="profit_amt" DataField="profit_amt" HeaderText="毛利" />
    </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt3" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
        <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
        <tc3:BoundFieldEx ColName="rule_no" DataField="rule_no" HeaderText="促销规则" />
        <tc3:BoundFieldEx ColName="item_brand" DataField="item_brand" HeaderText="品牌" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="销售数量" />
        <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="销售金额" />
        <tc3:BoundFieldEx ColName="source_amt" DataField="source_amt" HeaderText="原价金额" />
        <tc3:BoundFieldEx ColName="pref_amt" DataField="pref_amt" HeaderText="优惠金额" />
        <tc3:BoundFieldEx ColName="profit_amt" DataField="profit_amt" HeaderText="毛利" />
    </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt4" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
        <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
        <tc3:BoundFieldEx ColName="rule_no" DataField="rule_no" HeaderText="促销规则" />
        <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
        <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="销售数量" />
        <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="销售金额" />
        <tc3:BoundFieldEx ColName="source_amt" DataField="source_amt" HeaderText="原价金额" />
        <tc3:BoundFieldEx ColName="pref_amt" DataField="pref_amt" HeaderText="优惠金额" />
        <tc3:BoundFieldEx ColName="profit_amt" DataField="profit_amt" HeaderText="毛利" />
    </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt5" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
        <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
        <tc3:BoundFieldEx ColName="rule_no" DataField="rule_no" HeaderText="促销规则" />
        <tc3:BoundFieldEx ColName="item_clsno" DataField="item_clsno" HeaderText="类别" />
        <tc3:BoundFieldEx ColName="item_brand" DataField="item_brand" HeaderText="品牌" />
        <tc3:BoundFieldEx ColName="sale_qnty" DataField="sale_qnty" HeaderText="销售数量" />
        <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="销售金额" />
        <tc3:BoundFieldEx ColName="source_amt" DataField="source_amt" HeaderText="原价金额" />
        <tc3:BoundFieldEx ColName="pref_amt" DataField="pref_amt" HeaderText="优惠金额" />
        <tc3:BoundFieldEx ColName="profit_amt" DataField="profit_amt" HeaderText="毛利" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
