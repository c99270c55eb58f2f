<%@ Page MasterPageFile="~/MasterPage.master" Title="积分抵现" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreDiscount" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>积分抵现</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TextBox ID="hidTypeId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidAccNum" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="window.close()">返回</button>
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvScoreDiscount" runat="server" AutoGenerateColumns="False" OnBind="gvScoreDiscount_Bind" OnRowDataBound="gvScoreDiscount_RowDataBound" data-selbox="hidTypeId,hidAccNum" data-selcol="1,3">
        <Columns>
            <tc3:TemplateFieldEx ColName="row_no" HeaderText="序号"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:HyperLinkFieldEx ColName="vip_type" DataTextField="vip_type" HeaderText="会员类别" />
            <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="类别名称" />
            <tc3:BoundFieldEx ColName="acc_num" DataField="acc_num" HeaderText="积分" />
            <tc3:BoundFieldEx ColName="acc_disc" DataField="acc_disc" HeaderText="折扣" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    </div>
</asp:Content>
