<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Rtm_DuductClsSet" Title="类别扣率" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>类别扣率</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divTree"><asp:TreeView ID="TVVipType" runat="server" OnSelectedNodeChanged="TVVip_Type_SelectedNodeChanged" /></div>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPageIndex" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    关键字：<asp:TextBox ID="txtCardID" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound" AutoGenerateColumns="False" data-selbox="hidCardID" data-selkey="{0}&amp;branch_name={1}&amp;item_clsno={2}&amp;item_clsname={3}">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="branch_no" DataTextField="branch_no" HeaderText="机构编码" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:HyperLinkFieldEx ColName="item_clsno" DataTextField="item_clsno" HeaderText="类别编码" />
        <tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别名称" />
        <tc3:BoundFieldEx ColName="cls_rate" DataField="cls_rate" HeaderText="扣率" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
</asp:Content>
