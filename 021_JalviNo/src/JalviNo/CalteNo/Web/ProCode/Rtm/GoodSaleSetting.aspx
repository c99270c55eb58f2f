<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_GoodSaleSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>畅销商品设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>畅销商品设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFFileName" runat="server" Style="display: none" />
    <input type="button" id="hidBFAdd" runat="server" OnServerClick="hidBFAdd_Click" style="display: none" />
    <asp:TextBox ID="hidBFExistNames" runat="server" Style="display: none" />
    <div>
    畅销商品管理：<asp:RadioButton ID="rdoGoodSaleSetY" runat="server" GroupName="rdoGoodSaleSet" Text="启用" />
    <asp:RadioButton ID="rdoGoodSaleSetN" runat="server" GroupName="rdoGoodSaleSet" Text="不启用" />
    </div>
    <div id="divQuery">
    统计天数：<asp:TextBox ID="txtDays" runat="server" />
    取前几名：<asp:TextBox ID="txtTop" runat="server" />
    <asp:Button ID="btnAuto" runat="server" OnClick="btnAuto_Click" Text="自动生成" />
    <asp:Button ID="btnAddfBF" runat="server" Text="新增" OnClientClick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&amp;HidButtonID=btnItemSelect','dialogWidth=800px;dialogHeight=480px;title=商品选择','HSelectItems');return false;" />
    <asp:Button ID="btnDelBF" runat="server" OnClick="btnDelBF_ServerClick" Text="删除" />
    <tc3:GridViewEx ID="gvBF" runat="server" OnCellEdit="gvBF_CellEdit" AutoGenerateColumns="False" data-selbox="hidBFNO" data-selcol="0">
    <Columns>
        <tc3:BoundFieldEx ColName="rownumber" DataField="rownumber" HeaderText="行号" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="商品编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:EditCellField ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="Button2" Style="display: none" />
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="btnItemSelect" Style="display: none" />
<script type="text/javascript">
    // 畅销商品管理's 启用 radio (GoodSaleSetting.aspx.cs Page_Load): the one chosen clears the other, so the
    // setting saved (goodsale_manage) is the one shown.
    function chkRadio(obj) {
        var other = document.getElementById(obj.id == 'rdoGoodSaleSetY' ? 'rdoGoodSaleSetN' : 'rdoGoodSaleSetY');
        if (obj.checked && other) other.checked = false;
    }
</script>
</form>
</body>
</html>
