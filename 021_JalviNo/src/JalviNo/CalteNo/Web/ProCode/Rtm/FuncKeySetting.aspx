<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Rtm_FuncKeySetting" Title="功能键设置" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>功能键设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="div_RootHeader">
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    </div>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPayType" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound" AutoGenerateColumns="False">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="func_id" DataTextField="func_id" HeaderText="功能编号" />
        <tc3:BoundFieldEx ColName="func_name" DataField="func_name" HeaderText="功能名称" />
        <tc3:BoundFieldEx ColName="func_udname" DataField="func_udname" HeaderText="自定义名称" />
        <tc3:BoundFieldEx ColName="pos_key" DataField="pos_key" HeaderText="键值" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <div id="divFrom" style="display: none">
    功能编号：<asp:TextBox ID="txtFunId" runat="server"/>
    功能名称：<asp:TextBox ID="txtFunName" runat="server"/>
    自定义名称：<asp:TextBox ID="txtFunUName" runat="server"/>
    键值：<asp:TextBox ID="txtPosKey" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    </div>
</asp:Content>
