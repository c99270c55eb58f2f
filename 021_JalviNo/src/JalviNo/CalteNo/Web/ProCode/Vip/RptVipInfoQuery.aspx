<%@ Page Title="会员查询" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_RptVipInfoQuery" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    发卡门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    会员ID：<asp:TextBox ID="txtCardId" runat="server" />
    会员卡号：<asp:TextBox ID="txtCardNo" runat="server" />
    会员等级：<uc:UCBaseCode ID="txtCardType" runat="server" UCBaseType="VipType" />
    发卡日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    手机：<asp:TextBox ID="txtTel" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员ID" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="会员卡号" />
        <tc3:BoundFieldEx ColName="card_type_name" DataField="card_type_name" HeaderText="会员等级" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="vip_sex" DataField="vip_sex" HeaderText="性别" />
        <tc3:BoundFieldEx ColName="vip_tel" DataField="vip_tel" HeaderText="电话" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
        <tc3:BoundFieldEx ColName="birthday" DataField="birthday" HeaderText="生日" />
        <tc3:BoundFieldEx ColName="vip_start_date" DataField="vip_start_date" HeaderText="开始日期" />
        <tc3:BoundFieldEx ColName="vip_end_date" DataField="vip_end_date" HeaderText="到期日期" />
        <tc3:BoundFieldEx ColName="card_status" DataField="card_status" HeaderText="卡状态" />
        <tc3:BoundFieldEx ColName="acc_num" DataField="acc_num" HeaderText="积分" />
        <tc3:BoundFieldEx ColName="residual_amt" DataField="residual_amt" HeaderText="储值余额" />
        <tc3:BoundFieldEx ColName="consum_amt" DataField="consum_amt" HeaderText="消费金额" />
        <tc3:BoundFieldEx ColName="consum_count" DataField="consum_count" HeaderText="消费次数" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="发卡门店编码" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="发卡门店" />
        <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="发卡日期" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
