<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_StoreInfo" Title="门店信息" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>门店信息</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" Style="display: none" />
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParent" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:HiddenField ID="hidTreeSelectedValue" runat="server" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" data-selbox="hidClsNo" data-selcol="0" AutoGenerateColumns="false" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound"><Columns>
        <tc3:HyperLinkFieldEx ColName="branch_no" DataTextField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:BoundFieldEx ColName="branch_man" DataField="branch_man" HeaderText="负责人" />
        <tc3:BoundFieldEx ColName="branch_tel" DataField="branch_tel" HeaderText="电话" />
        <tc3:BoundFieldEx ColName="address" DataField="address" HeaderText="地址" />
        <tc3:BoundFieldEx ColName="trade_type" DataField="trade_type" HeaderText="经营类型" />
        <tc3:BoundFieldEx ColName="branch_clsname" DataField="branch_clsname" HeaderText="区域" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns></tc3:GridViewEx>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
</asp:Content>
