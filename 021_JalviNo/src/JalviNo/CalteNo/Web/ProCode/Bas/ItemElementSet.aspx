<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemElementSet" Title="商品成分" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>商品成分</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnSave" runat="server" onclick="_postBack('btnSave', 'SaveSheet')">保存</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnReturn" runat="server" onclick="window.close()">返回</button>
    <asp:TextBox ID="hidOpenUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" Style="display: none" />
    <asp:TextBox ID="hidOrder_Status" runat="server" Style="display: none" />
    <input type="hidden" id="hidDetailData" runat="server" />
    <input type="hidden" id="hidSysParams" runat="server" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnINQuery" runat="server" Text="btnINQuery" Style="display: none" />
    复制到机构：<asp:TextBox ID="txtBranchNo" runat="server" />
    <asp:Button ID="btnSetCompose" runat="server" OnClick="btnSetCompose_Click" Text="复制" />
    重算日期：<uc:UCCalendar ID="ucOperDate" runat="server" />
    <asp:Button ID="btnReSet" runat="server" OnClick="btnReSet_Click" Text="重算" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" data-selbox="hidSheet_No" data-selcol="0" data-selbtn="btnSelectRow" AutoGenerateColumns="false" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound"><Columns>
        <tc3:HyperLinkFieldEx ColName="item_no" DataTextField="item_no" HeaderText="主商品货号" />
        <tc3:BoundFieldEx ColName="comb_item_name" DataField="comb_item_name" HeaderText="主商品名称" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编号" />
        <tc3:BoundFieldEx ColName="element_no" DataField="element_no" HeaderText="成分货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="成分品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_qty" DataField="item_qty" HeaderText="数量" />
    </Columns></tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image2" runat="server" />
    <asp:Button ID="ImgDeleteRow" runat="server" Text="ImgDeleteRow" Style="display: none" />
    <tc3:GridViewEx ID="gvStandard" runat="server" data-selbox="HSelectID" data-selcol="0" AutoGenerateColumns="false" OnBind="gvStandard_Bind" OnCellEdit="gvStandard_CellEdit"><Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:EditCellField ColName="item_qty" DataField="item_qty" HeaderText="数量" AutoPostBack="True" />
    </Columns></tc3:GridViewEx>
    <asp:Button ID="btnSelectRow" runat="server" OnClick="btnSelectRow_Click" Text="btnSelectRow" Style="display: none" />
    <asp:HiddenField ID="HSelectID" runat="server" />
    <asp:Button ID="btnDeleteRow" runat="server" OnClick="btnDeleteRow_Click" Text="删除" />
</asp:Content>
