<%@ Page Title="会员忠诚度分析" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_RptVipLoyaltyAnalysis" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    分店：<asp:TextBox ID="txtBranchNo" runat="server" />
    卡号：<asp:TextBox ID="txtCardId" runat="server" />
    卡类型：<asp:TextBox ID="txtCardType" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡号" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="卡面号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="card_type_name" DataField="card_type_name" HeaderText="卡类型" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="发卡分店" />
        <tc3:BoundFieldEx ColName="consum_count" DataField="consum_count" HeaderText="消费次数" IsSum="true" />
        <tc3:BoundFieldEx ColName="consum_amt" DataField="consum_amt" HeaderText="消费金额" IsSum="true" />
        <tc3:BoundFieldEx ColName="first_date" DataField="first_date" HeaderText="首次消费" />
        <tc3:BoundFieldEx ColName="last_date" DataField="last_date" HeaderText="最近消费" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
