<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Vip_VipType" Title="会员类型" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员类型</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="divTree">
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    </div>
    <asp:TextBox ID="hidTypeId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="window.close()">返回</button>
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemFabric" runat="server" AutoGenerateColumns="False" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound" DataKeyNames="type_id" data-selbox="hidTypeId" data-selcol="0">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="type_id" DataTextField="type_id" HeaderText="等级编码" />
            <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="等级名称" />
            <tc3:BoundFieldEx ColName="sale_way" DataField="sale_way" HeaderText="优惠方式" />
            <tc3:BoundFieldEx ColName="price_type" DataField="price_type" HeaderText="优惠价格" />
            <tc3:BoundFieldEx ColName="discount" DataField="discount" HeaderText="折扣" />
            <tc3:BoundFieldEx ColName="acc_flag" DataField="acc_flag" HeaderText="积分" />
            <tc3:BoundFieldEx ColName="acc_amt" DataField="acc_amt" HeaderText="积分额度" />
            <tc3:BoundFieldEx ColName="saving_flag" DataField="saving_flag" HeaderText="储值" />
            <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="消费额度" />
            <tc3:BoundFieldEx ColName="limit_times" DataField="limit_times" HeaderText="限用次数" />
            <tc3:BoundFieldEx ColName="itemflag" DataField="item_flag" HeaderText="会员专享品类" />
            <tc3:BoundFieldEx ColName="branch_clsno" DataField="branch_clsno" HeaderText="所属区域" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
        </Columns>
    </tc3:GridViewEx>
    </div>
</asp:Content>
