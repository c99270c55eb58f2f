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
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
