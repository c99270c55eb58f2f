<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptGiftQury" MasterPageFile="~/ProCode/RptPage.master" Title="礼券查询" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    操作日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    礼券号：<asp:TextBox ID="txtGiftNo" runat="server" />
    操作员：<uc:UCBaseCode ID="txtOperMan" runat="server" UCBaseType="User" />
    状态：<asp:DropDownList ID="rblStatus" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">已发放</asp:ListItem><asp:ListItem Value="2">已使用</asp:ListItem><asp:ListItem Value="3">作废</asp:ListItem></asp:DropDownList>
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" AutoGenerateColumns="False" OnBind="gvRpt_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="gift_type" DataField="gift_type" HeaderText="礼券类型" />
        <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
        <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
        <tc3:BoundFieldEx ColName="gift_count" DataField="gift_count" HeaderText="张数" IsSum="true" />
        <tc3:BoundFieldEx ColName="gift_money" DataField="gift_money" HeaderText="金额" IsSum="true" />
        <tc3:BoundFieldEx ColName="giftcert_no_from" DataField="giftcert_no_from" HeaderText="起始券号" />
        <tc3:BoundFieldEx ColName="giftcert_no_to" DataField="giftcert_no_to" HeaderText="终止券号" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
