<%@ Page MasterPageFile="~/MasterPage.master" Title="计次方案" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_JCPlan" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>计次方案</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="divTree"><asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" /></div>
    <table><tr id="trToolbar" runat="server"><td>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    </td></tr></table>
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParent" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:HiddenField ID="hidTreeSelectedValue" runat="server" />
    <div>关键字：<asp:TextBox ID="txtQuery" runat="server" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnSelect" runat="server" Text="选择" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemFabric" runat="server" AutoGenerateColumns="False" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound" data-selbox="hidClsNo" data-selkey="{0}|{11}">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="server_no" DataTextField="server_no" HeaderText="方案编号" />
            <tc3:BoundFieldEx ColName="server_name" DataField="server_name" HeaderText="方案名称" />
            <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="计次类型" />
            <tc3:BoundFieldEx ColName="stored_flag" DataField="stored_flag" HeaderText="储值方案" />
            <tc3:BoundFieldEx ColName="consum_amt" DataField="consum_amt" HeaderText="消费金额" />
            <tc3:BoundFieldEx ColName="consum_count" DataField="consum_count" HeaderText="消费次数" />
            <tc3:BoundFieldEx ColName="valid_days" DataField="valid_days" HeaderText="有效天数" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="stop_flag" DataField="stop_flag" HeaderText="停用" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="分店" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
</asp:Content>
