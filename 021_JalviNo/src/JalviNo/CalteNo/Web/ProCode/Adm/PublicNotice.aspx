<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="公告管理" Inherits="ProCode_Amd_PublicNotice" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>公告管理</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TextBox ID="hidTypeId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvMsg" runat="server" OnBind="gvMsg_Bind" AutoGenerateColumns="False" data-selbox="HFlowID2" data-selcol="1" data-clickbox="HFlowID">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chk" HeaderText="选择" />
            <tc3:BoundFieldEx ColName="flow_id" DataField="flow_id" HeaderText="流水号" />
            <tc3:BoundFieldEx ColName="msg_subject" DataField="msg_subject" HeaderText="主题" />
            <tc3:BoundFieldEx ColName="msg_from" DataField="msg_from" HeaderText="发布门店编码" />
            <tc3:BoundFieldEx ColName="msg_from_name" DataField="msg_from_name" HeaderText="发布门店" />
            <tc3:BoundFieldEx ColName="msg_branch" DataField="msg_branch" HeaderText="收件门店编码" />
            <tc3:BoundFieldEx ColName="msg_branchName" DataField="msg_branchName" HeaderText="收件门店" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="发布人" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="发布日期" />
            <tc3:BoundFieldEx ColName="read_flag" DataField="read_flag" HeaderText="已读" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="HFlowID" runat="server" />
    <asp:HiddenField ID="HFlowID2" runat="server" />
</asp:Content>
