<%@ Page MasterPageFile="~/MasterPage.master" Title="会员礼品设置" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipGiftGoodsSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员礼品设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnItems" runat="server" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidItemNO')">选择商品</button>
    <button type="button" id="btnDeleteItem" runat="server" OnServerClick="btnDeleteItem_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <div>关键字：<asp:TextBox ID="txtQuery" runat="server" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemCls" runat="server" data-selbox="hidSheet_No" data-selcol="0" AutoGenerateColumns="False" IsEidt="True" OnBind="gvItemCls_Bind" OnCellEdit="gvItemCls_CellEdit" OnRowDataBound="gvItemCls_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="商品编码" />
            <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:EditCellField ColName="bz" DataField="bz" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemNO" runat="server" Style="display: none" onchange="_postBack('ctl00_MPContent_btnSet','SelectItems')" />
</asp:Content>
