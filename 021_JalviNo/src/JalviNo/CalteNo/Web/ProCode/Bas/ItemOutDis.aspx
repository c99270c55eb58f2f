<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemOutDis" Title="商品不打折" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>商品不打折</h3>
    <asp:TreeView ID="TVItemType" runat="server" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" OnSelectedNodeChanged="TVItem_clsno_SelectedNodeChanged" />
    <button type="button" id="btnExport" runat="server" OnServerClick="btnExport_Click">导出</button>
    <button type="button" id="btnOut" runat="server" OnServerClick="btnOut_Click">废弃</button>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <button type="button" id="btnRecover" runat="server" OnServerClick="btnRecover_Click">恢复</button>
    分类方式：<asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">类别</asp:ListItem><asp:ListItem Value="1">品牌</asp:ListItem><asp:ListItem Value="2">供应商</asp:ListItem></asp:DropDownList>
    导入文件：<asp:FileUpload ID="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" />
    <tc3:GridViewEx ID="gvOrderList" runat="server" data-selbox="hidChkRow" data-selcol="1" AutoGenerateColumns="false" OnBind="gvOrderList_Bind"><Columns>
        <tc3:CheckBoxFieldEx ColName="chkItem" ColFlag="2" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别" />
        <tc3:BoundFieldEx ColName="item_brandname" DataField="item_brandname" HeaderText="品牌" />
        <tc3:BoundFieldEx ColName="sup_name" DataField="sup_name" HeaderText="主供应商" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="进价" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        <tc3:BoundFieldEx ColName="build_date" DataField="build_date" HeaderText="建档日期" />
    </Columns></tc3:GridViewEx>
    <asp:TextBox ID="hidChkRow" runat="server" Style="display: none" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    商品状态：<asp:RadioButtonList ID="rdoItemState" runat="server" OnSelectedIndexChanged="rdoItemState_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="1" Selected="True">正常商品</asp:ListItem><asp:ListItem Value="0">淘汰商品</asp:ListItem></asp:RadioButtonList>
    <table><tr id="trYearSeason" runat="server" visible="false"><td></td></tr></table>
    建档日期：<asp:TextBox ID="txtBuildDate" runat="server" />
    货号：<uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    未销售月数：<asp:TextBox ID="txtMonth" runat="server" />
    供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    品牌：<uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" />
    类别：<uc:UCBaseCode ID="ucCls" runat="server" UCBaseType="ItemCls" />
    季节：<uc:UCBaseCode ID="ucSeason" runat="server" />
    年份：<uc:UCBaseCode ID="ucYear" runat="server" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" Text="导入" />
<script type="text/javascript">
    /* 恢复: some items must be ticked (their numbers are in hidChkRow), as the server asks; a list from an import
       shows no tick boxes and is taken whole. */
    function checkIsExist() {
        var box = document.querySelector('[id$="hidChkRow"]');
        var ticks = document.querySelectorAll('[id$="gvOrderList"] td:first-child input[type=checkbox]');
        var shown = Array.prototype.some.call(ticks, function (c) { return c.offsetParent !== null; });
        if (shown && box && trim(box.value) === '') {
            alert('您没有选择任何需要恢复的商品！');
            return false;
        }
        return true;
    }
</script>
</asp:Content>
