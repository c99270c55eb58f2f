<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Visit_VisitInfo" Title="回访管理" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>回访管理</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    回访日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    会员ID：<asp:TextBox ID="txtVipID" runat="server" />
    回访主题：<uc:UCBaseCode ID="ucVisitSubject" runat="server" UCBaseType="VisitSubject" />
    回访状态：<asp:RadioButtonList ID="rdoApproveFlag" runat="server"><asp:ListItem Value="" Text="全部" Selected="True" /><asp:ListItem Value="0" Text="未回访" /><asp:ListItem Value="1" Text="已回访" /></asp:RadioButtonList>
    <asp:Image ID="Image4" runat="server" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound" AutoGenerateColumns="False" data-selbox="hidVisitNo" data-selcol="9">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="card_id" DataTextField="card_id" HeaderText="卡ID" />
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
    </div>
    <asp:Panel ID="pnlInsert" runat="server" Style="display: none">
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    回访日期：<uc:UCCalendar ID="txtVisitDate" runat="server" />
    回访主题：<asp:DropDownList ID="ddlSubjects" runat="server" />
    会员：<asp:TextBox ID="txtVip" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" Text="返回" />
    <asp:Button ID="btnInsertVip" runat="server" Text="选择会员" />
    </asp:Panel>
    <asp:TextBox ID="hidVisitNo" runat="server" Style="display: none" />
<script type="text/javascript">
    // 保存 of the visit panel (VisitInfo.aspx.cs btnSave_Click): the visit needs its date and its member.
    function SaveCheckVisit() {
        var date = _el('txtVisitDate_txtBeginDate'), vip = _el('txtVip');
        if (date && trim(date.value) === '') {
            alert('请选择回访时间');
            date.focus();
            return false;
        }
        if (trim(vip.value) === '') {
            alert('请选择会员！');
            vip.focus();
            return false;
        }
        return true;
    }
</script>
</asp:Content>
