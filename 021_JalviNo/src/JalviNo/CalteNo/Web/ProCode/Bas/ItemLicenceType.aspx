<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemLicenceType" Title="证照类型" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>证照类型</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TextBox ID="hidTypeNo" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="window.close()">返回</button>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="查询" OnClientClick="ExecFun(); return false;" />
    <tc3:GridViewEx ID="gvItemGift" runat="server" data-selbox="hidTypeNo" data-selcol="0" AutoGenerateColumns="false" OnBind="gvItemGift_Bind" OnRowDataBound="gvItemGift_RowDataBound"><Columns>
        <tc3:HyperLinkFieldEx ColName="type_no" DataTextField="type_no" HeaderText="类型编号" />
        <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="类型名称" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns></tc3:GridViewEx>
</asp:Content>
