<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_VistChart" MasterPageFile="~/ProCode/RptPage.master" Title="回访图表" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    回访日期：<uc:UCOperDate ID="ucOperDateStart" runat="server" />
    门店：<uc:UCBranchNo ID="txtBranch" runat="server" UCBaseType="Branch" />
    回访主题：<uc:UCBaseCode ID="ucVisitSubject" runat="server" UCBaseType="VisitSubject" />
    回访状态：<asp:RadioButtonList ID="rdoApproveFlag" runat="server"><asp:ListItem Value="" Text="全部" Selected="True" /><asp:ListItem Value="0" Text="未回访" /><asp:ListItem Value="1" Text="已回访" /></asp:RadioButtonList>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Chart ID="Chart1" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:Chart ID="Chart8" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:Chart ID="Chart2" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:Chart ID="Chart3" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:Chart ID="Chart4" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:Chart ID="Chart5" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:Chart ID="Chart6" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:Chart ID="Chart7" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡ID" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
        <tc3:BoundFieldEx ColName="visit_type" DataField="visit_type" HeaderText="回访类型" />
        <tc3:BoundFieldEx ColName="visit_subject" DataField="visit_subject" HeaderText="回访主题" />
        <tc3:BoundFieldEx ColName="visit_date" DataField="visit_date" HeaderText="回访日期" DataFormatString="{0:yyyy-MM-dd}" />
        <tc3:BoundFieldEx ColName="visit_status" DataField="visit_status" HeaderText="回访状态" />
        <tc3:BoundFieldEx ColName="visit_content" DataField="visit_content" HeaderText="回访内容" />
        <tc3:BoundFieldEx ColName="visit_id" DataField="visit_id" HeaderText="回访单号" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
