<%@ Page Language="C#" AutoEventWireup="true" Title="数据接口查询" Inherits="ProCode_Adm_DIInformationQuery" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <div>订单状态：<asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList></div>
    <div>出货门店：<uc:UCBaseCode ID="txtBranchOut" runat="server" UCBaseType="Branch" /></div>
    <div>单号：<asp:TextBox ID="txtSheetNo" runat="server" /></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" AutoGenerateColumns="False">
        <Columns>
            <tc3:BoundFieldEx ColName="sheet_no" DataField="sheet_no" HeaderText="单号" />
            <tc3:BoundFieldEx ColName="voucher_no" DataField="voucher_no" HeaderText="凭证号" />
            <tc3:BoundFieldEx ColName="out_branch_no" DataField="out_branch_no" HeaderText="出货门店编码" />
            <tc3:BoundFieldEx ColName="out_branch_name" DataField="out_branch_name" HeaderText="出货门店" />
            <tc3:BoundFieldEx ColName="d_branch_no" DataField="d_branch_no" HeaderText="收货门店编码" />
            <tc3:BoundFieldEx ColName="d_branch_name" DataField="d_branch_name" HeaderText="收货门店" />
            <tc3:BoundFieldEx ColName="sheet_amt" DataField="sheet_amt" HeaderText="单据金额" />
            <tc3:BoundFieldEx ColName="order_status" DataField="order_status" HeaderText="订单状态" />
            <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核标志" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
            <tc3:BoundFieldEx ColName="work_date" DataField="work_date" HeaderText="业务日期" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
</asp:Content>
