<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemCompose" Title="组合商品" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>组合商品</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:TextBox ID="hidOpenUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" Style="display: none" />
    <asp:TextBox ID="hidOrder_Status" runat="server" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    货号：<uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    组合商品：<uc:UCBaseCode ID="txtComItemNo" runat="server" UCBaseType="ItemNo" />
    商品类型：<asp:DropDownList ID="ddlItemType" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">捆绑商品</asp:ListItem><asp:ListItem Value="2">制单拆分</asp:ListItem><asp:ListItem Value="3">制单组合</asp:ListItem></asp:DropDownList>
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" AutoGenerateColumns="false" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound" data-selbox="hidSheet_No" data-selcol="0"><Columns>
        <tc3:HyperLinkFieldEx ColName="item_no" DataTextField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="combine_sta" DataField="combine_sta" HeaderText="商品类型" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
    </Columns></tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image1" runat="server" />
    <tc3:GridViewEx ID="gvStandard" runat="server" AutoGenerateColumns="false" OnBind="gvStandard_Bind"><Columns>
        <tc3:TemplateFieldEx ColName="row_number" ColFlag="1" HeaderText="行号" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_qty" DataField="item_qty" HeaderText="数量" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" GlobalFormat="Decimal4" PriceGrant="SalePrice" />
    </Columns></tc3:GridViewEx>
    <asp:Button ID="btnSelectRow" runat="server" OnClick="btnSelectRow_Click" Text="btnSelectRow" Style="display: none" />
    <script type="text/javascript">
        /* A row's click (data-selbox puts its item_no, the combined item, in hidSheet_No) shows that combination's items (btnSelectRow). */
        document.addEventListener('click', function (ev) {
            var grid = _el('gvSheetQuery');
            if (grid && grid.contains(ev.target) && ev.target.closest('tr.row-on') && ev.target.tagName !== 'A') _el('btnSelectRow').click();
        });
    </script>
</asp:Content>
