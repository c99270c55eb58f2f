<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_PromotionItemFilter" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品过滤</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品过滤</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" AutoGenerateColumns="False" data-selbox="hidPreItem" data-selcol="1">
        <Columns>
            <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkItem" runat="server" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidSelectAllFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:HiddenField ID="hidRowCount" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
    <input type="button" id="btnFilterOK" value="确定" onclick="ReturnItemFilter()" />
<script type="text/javascript">
    /* The ticked items (hidPreItem) go back to the opener: to the promotion guide's hidtxtItemFilter and its
       hidbtnItemFilter; opened for a recharge plan's gift goods (btnChange), to its hidtxtItem and hidbtnItem. */
    var _itemFilterTarget = { box: 'hidtxtItemFilter', button: 'hidbtnItemFilter' };
    function btnChange() { _itemFilterTarget = { box: 'hidtxtItem', button: 'hidbtnItem' }; }
    function ReturnItemFilter() {
        var items = document.getElementById('hidPreItem').value, doc = Doc.parentModalDialog().document;
        if (items === '') { alert('请选择商品！'); return; }
        var box = doc.getElementById(_itemFilterTarget.box) || doc.querySelector('[id$="_' + _itemFilterTarget.box + '"]');
        var button = doc.getElementById(_itemFilterTarget.button) || doc.querySelector('[id$="_' + _itemFilterTarget.button + '"]');
        if (box) box.value = items;
        parent.close(function () { if (button) button.click(); });
    }
</script>
</form>
</body>
</html>
