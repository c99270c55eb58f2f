<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_BranchCostType" Title="门店费用类型" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>门店费用类型</h3>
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
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvItemFabric_RowDataBound" OnBind="gvItemFabric_Bind"><Columns>
        <tc3:HyperLinkFieldEx ColName="code_id" DataTextField="code_id" HeaderText="编码" />
        <tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="名称" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns></tc3:GridViewEx>
    <asp:Panel ID="pnlInsert" runat="server" Style="display: none">
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    类别：<asp:Label ID="lbItemCls" runat="server"></asp:Label>
    编码：<asp:TextBox ID="txtCodeID" runat="server" />
    名称：<asp:TextBox ID="txtCodeName" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    </asp:Panel>
</asp:Content>
