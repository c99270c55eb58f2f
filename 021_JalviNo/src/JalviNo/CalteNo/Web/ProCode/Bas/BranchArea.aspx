<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_BranchArea" Title="区域管理" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>区域管理</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvItemFabric_RowDataBound" OnBind="gvItemFabric_Bind"><Columns>
        <tc3:HyperLinkFieldEx ColName="branch_clsno" DataTextField="branch_clsno" HeaderText="区域编码" />
        <tc3:BoundFieldEx ColName="branch_clsname" DataField="branch_clsname" HeaderText="区域名称" />
        <tc3:BoundFieldEx ColName="branch_cls_parent" DataField="branch_cls_parent" HeaderText="上级区域" />
    </Columns></tc3:GridViewEx>
    <div id="divFrom" style="display: none">
    上级区域：<asp:Label ID="lbParentNo" runat="server"></asp:Label>
    区域编码：<asp:TextBox ID="txtCodeID" runat="server" />
    区域名称：<asp:TextBox ID="txtCodeName" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    </div>
</asp:Content>
