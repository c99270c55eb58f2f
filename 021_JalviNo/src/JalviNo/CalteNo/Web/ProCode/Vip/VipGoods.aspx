<%@ Page MasterPageFile="~/MasterPage.master" Title="会员商品" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipGoods" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员商品</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TextBox ID="hidFlowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidVgNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidbdate" runat="server" Style="display: none" />
    <asp:TextBox ID="hidedate" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" Style="display: none" />
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <div>关键字：<asp:TextBox ID="txtItemNo" runat="server" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemGift" runat="server" AutoGenerateColumns="False" OnBind="gvItemGift_Bind" OnRowDataBound="gvItemGift_RowDataBound" data-selbox="ctl00_hidSheet_No,hidVgNo,hidBranchNo,hidFlowId" data-selcol="14,0,10,14">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="item_no" DataTextField="item_no" HeaderText="礼品编码" />
            <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="礼品名称" />
            <tc3:BoundFieldEx ColName="vg_type" DataField="vg_type" HeaderText="礼品类型" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:BoundFieldEx ColName="vg_num" DataField="vg_num" HeaderText="数量" />
            <tc3:BoundFieldEx ColName="vg_vip_num" DataField="vg_vip_num" HeaderText="兑换积分" />
            <tc3:BoundFieldEx ColName="vg_vip_cash" DataField="vg_vip_cash" HeaderText="兑换现金" />
            <tc3:BoundFieldEx ColName="vip_limit_qty" DataField="vip_limit_qty" HeaderText="会员限领数量" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="分店" />
            <tc3:BoundFieldEx ColName="vg_bdate" DataField="vg_bdate" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="vg_edate" DataField="vg_edate" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="flow_id" DataField="flow_id" HeaderText="流水号" />
        </Columns>
    </tc3:GridViewEx>
    </div>
</asp:Content>
