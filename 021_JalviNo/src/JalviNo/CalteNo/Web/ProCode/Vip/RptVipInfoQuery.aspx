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
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
