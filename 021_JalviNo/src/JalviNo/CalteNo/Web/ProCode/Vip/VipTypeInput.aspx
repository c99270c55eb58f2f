<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipTypeInput" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员类型</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员类型</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemStr" runat="server" Style="display: none" />
    <asp:TextBox ID="hidMultiAccAmt" runat="server" Style="display: none" onchange="_el('hidIsMultiAccAmt').value = '1'" />
    <asp:TextBox ID="hidIsMultiAccAmt" runat="server" Text="0" Style="display: none" />
    <asp:TextBox ID="hidClsDisStr" runat="server" Style="display: none" />
    <asp:TextBox ID="hidClsDisIsEdited" runat="server" Text="0" Style="display: none" />
    <asp:TextBox ID="hidClsDisNeedClear" runat="server" Text="0" Style="display: none" />
    <asp:TextBox ID="hidIsEditNull" runat="server" Style="display: none" />
    <asp:TextBox ID="hid_sale_way" runat="server" Style="display: none" />
    <asp:TextBox ID="hid_price_type" runat="server" Style="display: none" />
    <table>
        <tr><td>等级编码：</td><td><asp:TextBox ID="txtVipTypeId" runat="server" /></td>
            <td>等级名称：</td><td><asp:TextBox ID="txtTypeName" runat="server" /></td></tr>
        <tr><td>优惠方式：</td><td><asp:DropDownList ID="ddlSaleWay" runat="server" OnSelectedIndexChanged="ddlSaleWay_SelectedIndexChanged" AutoPostBack="True" /></td>
            <td>优惠价格：</td><td><asp:DropDownList ID="ddlVipType" runat="server"><asp:ListItem Value="0" Text="请选择" /><asp:ListItem Value="1" Text="会员价1" /><asp:ListItem Value="2" Text="会员价2" /><asp:ListItem Value="3" Text="会员价3" /><asp:ListItem Value="4" Text="会员价4" /><asp:ListItem Value="5" Text="会员价5" /></asp:DropDownList></td></tr>
        <tr><td>折扣：</td><td><asp:TextBox ID="txtDiscount" runat="server" />%
            <input type="button" id="btnClsDiscount" runat="server" value="品类折扣" onclick="showModalDialog('VipClsDiscountSetting.aspx?cardType=' + encodeURIComponent(_el('txtVipTypeId').value), window, 'dialogWidth=600px;dialogHeight=450px;title=会员类别折扣')" /></td>
            <td></td><td><asp:CheckBox ID="cbxAccFlag" runat="server" Text="积分" />
            <asp:CheckBox ID="cbxSavingFlag" runat="server" Text="储值" />
            <asp:CheckBox ID="cbxItemFlag" runat="server" Text="会员专享品类" /></td></tr>
        <tr><td>积分额度：</td><td><asp:TextBox ID="txtAccAmt" runat="server" />
            <asp:CheckBox ID="chkMultiAccAmt" runat="server" Text="多等级额度" />
            <input type="button" id="btnMultiAccAmt" runat="server" value="多等级额度" onclick="PopWindow('VipMultiAccAmtSetting.aspx?cardType=' + encodeURIComponent(_el('txtVipTypeId').value), 'dialogWidth=500px;dialogHeight=400px;title=多账户设置', 'hidMultiAccAmt')" /></td>
            <td>额度类型：</td><td><asp:DropDownList ID="ddlQuotaType" runat="server"><asp:ListItem Value="LJ" Text="累计" /></asp:DropDownList></td></tr>
        <tr><td>所属区域：</td><td><asp:DropDownList ID="ddlBranchClsNo" runat="server" OnSelectedIndexChanged="ddlBranchClsNo_SelectedIndexChanged" AutoPostBack="True" /></td>
            <td>消费额度：</td><td><asp:TextBox ID="txtSaleAmt" runat="server" /></td></tr>
        <tr><td>操作员：</td><td><asp:TextBox ID="txtOperID" runat="server" /></td>
            <td>限用次数：</td><td><asp:TextBox ID="txtLimitTimes" runat="server" /></td></tr>
        <tr><td>操作日期：</td><td><asp:TextBox ID="txtOperDate" runat="server" /></td>
            <td><asp:Label ID="lblStoredDiscountTitle" runat="server">储值折扣：</asp:Label></td><td><asp:TextBox ID="txtStoredDiscount" runat="server" /><asp:Label ID="lblPercentMark" runat="server">%</asp:Label></td></tr>
        <tr><td>备注：</td><td colspan="3"><asp:TextBox ID="txtMomo" runat="server" /></td></tr>
    </table>
    <input type="button" id="btnItemList" runat="server" value="品类列表" onclick="PopWindow('VipTendItemInput.aspx?cardType=' + encodeURIComponent(_el('txtVipTypeId').value) + '&itemNoStr=' + encodeURIComponent(_el('hidItemStr').value), 'dialogWidth=600px;dialogHeight=450px;title=会员专享品类', 'hidItemStr')" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:TextBox ID="hidSave" runat="server" Style="display: none" />
<script type="text/javascript">
    /* After a save the type is open for 修改 (the server has filled its fields): the code is kept, the cursor goes to
       the name, and the boxes select their text on focus as initFileds does. */
    function initFiledsAdd() {
        var saved = document.getElementById('hidSave');
        if (saved) saved.value = 'Y';
        if (typeof initFileds === 'function') initFileds();
        var name = document.getElementById('txtTypeName');
        if (name) name.focus();
    }
</script>
</form>
</body>
</html>
