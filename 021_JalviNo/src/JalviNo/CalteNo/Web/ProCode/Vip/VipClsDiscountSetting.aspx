<%@ Page MasterPageFile="~/MasterPage.master" Title="会员类别折扣" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipClsDiscountSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员类别折扣</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="lbtnDelete" runat="server" OnServerClick="lbtnDelete_Click">删除</button>
    <button type="button" id="btnSave" runat="server" onclick="var o = Doc.parentModalDialog(), v = _el('HClsDisInfo').value; if (v) { o._el('hidClsDisStr').value = v; o._el('hidClsDisIsEdited').value = '1'; o._el('hidClsDisNeedClear').value = '0'; } window.close();">保存</button>
    <button type="button" id="btnCls" runat="server" onclick="OpenQueryWindow4('商品类别', '../../CommonPage/ItemClsSelect.aspx?UCBaseType=ItemClass&PageName=NULL&txtNO=ctl00_MPContent_HSelectCls&HidButtonID=ctl00_MPContent_btnItemSelect&txtName=')">选择类别</button>
    <button type="button" id="btnExit" runat="server" onclick="window.close()">关闭</button>
    <asp:HiddenField ID="HSelectCls" runat="server" />
    <asp:HiddenField ID="HClsDisInfo" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="添加类别" Style="display: none" />
    <asp:Button ID="btnItemSave" runat="server" OnClick="btnItemSave_Click" Text="刷新" Style="display: none" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvClsDiscountList" runat="server" data-selbox="HSelectedIndex" data-selcol="0" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvClsDiscountList_CellEdit">
        <Columns>
            <tc3:TemplateFieldEx ColName="row_number" ColFlag="1" HeaderText="行号" />
            <tc3:EditCellField ColName="cls_no" DataField="cls_no" HeaderText="类别编码" AutoPostBack="True" />
            <tc3:BoundFieldEx ColName="cls_name" DataField="cls_name" HeaderText="类别名称" />
            <tc3:EditCellField ColName="discount" DataField="discount" HeaderText="折扣" AutoPostBack="True" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:HiddenField ID="HSelectedIndex" runat="server" />
    <script type="text/javascript">
        /* The class discounts the member type form holds unsaved are the ones shown (btnItemSave lists HClsDisInfo). */
        var typeForm = Doc.parentModalDialog();
        if (typeForm !== window && !_el('HClsDisInfo').value && typeForm._el('hidClsDisIsEdited').value === '1' && typeForm._el('hidClsDisStr').value) {
            _el('HClsDisInfo').value = typeForm._el('hidClsDisStr').value;
            _el('btnItemSave').click();
        }
    </script>
</asp:Content>
