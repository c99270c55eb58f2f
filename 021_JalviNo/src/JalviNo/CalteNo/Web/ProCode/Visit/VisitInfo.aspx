<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_VisitInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">btnQuery</button>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:Image ID="Image3" runat="server" />
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <asp:TextBox ID="txtVipID" runat="server" />
    <uc:UCBaseCode ID="ucVisitSubject" runat="server" />
    <asp:RadioButtonList ID="rdoApproveFlag" runat="server"><asp:ListItem Value="" Text="全部" Selected="True" /><asp:ListItem Value="0" Text="未回访" /><asp:ListItem Value="1" Text="已回访" /></asp:RadioButtonList>
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound" AutoGenerateColumns="False">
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
    </Columns>
    </tc3:GridViewEx>
    <asp:Panel ID="pnlInsert" runat="server"></asp:Panel>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <uc:UCCalendar ID="txtVisitDate" runat="server" />
    <asp:DropDownList ID="ddlSubjects" runat="server" />
    <asp:TextBox ID="txtVip" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" Text="btnBack" />
    <asp:Button ID="btnInsertVip" runat="server" Text="btnInsertVip" />
    <asp:TextBox ID="hidVisitNo" runat="server" />
</form>
</body>
</html>
