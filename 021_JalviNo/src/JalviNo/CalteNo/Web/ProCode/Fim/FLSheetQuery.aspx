<%@ Page Language="C#" AutoEventWireup="true" Title="返利单" Inherits="ProCode_Fim_FLSheetQuery" MasterPageFile="~/ProCode/SheetQueryPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="CPHWhere" runat="server">
    <h3>返利单</h3>
    <div>加盟店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" /></div>
    <asp:RadioButtonList ID="rblStatus_flag" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="CPHMessage" runat="server">
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" AutoGenerateColumns="False">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="SHEET_NO" DataTextField="sheet_no" HeaderText="单号" />
            <tc3:BoundFieldEx ColName="customer_no" DataField="customer_no" HeaderText="加盟店" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核标志" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
            <tc3:BoundFieldEx ColName="confirm_man" DataField="confirm_man" HeaderText="审核人" />
            <tc3:BoundFieldEx ColName="work_date" DataField="work_date" HeaderText="审核日期" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
</asp:Content>
