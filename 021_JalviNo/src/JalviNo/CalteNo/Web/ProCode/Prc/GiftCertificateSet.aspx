<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateSet" Title="礼券设置" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>礼券设置</h3>
    <div id="div_RootHeader">
    操作日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound" AutoGenerateColumns="False">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="cert_code" DataTextField="cert_code" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="描述" />
            <tc3:BoundFieldEx ColName="cert_clsname" DataField="cert_clsname" HeaderText="券类别" />
            <tc3:BoundFieldEx ColName="cert_type" DataField="cert_type" HeaderText="券类型" />
            <tc3:BoundFieldEx ColName="cert_amt" DataField="cert_amt" HeaderText="券面金额" />
            <tc3:BoundFieldEx ColName="send_status" DataField="send_status" HeaderText="发放状态" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    编码：<asp:TextBox ID="txtCertCode" runat="server" />
    发放状态：<asp:DropDownList ID="ddlSendStatus" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">允许发放</asp:ListItem><asp:ListItem Value="0">停止发放</asp:ListItem></asp:DropDownList>
    使用场景：<asp:DropDownList ID="ddlUsedScene" runat="server" />
    描述：<asp:TextBox ID="txtMemo" runat="server" />
    <div id="divTree">
    券类别：<asp:TreeView ID="TVItemType" runat="server" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" OnSelectedNodeChanged="TVItem_clsno_SelectedNodeChanged" />
    </div>
    <asp:TextBox ID="hidGiftNo" runat="server" Style="display: none" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</asp:Content>
