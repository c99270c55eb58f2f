<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Pur_SupplierInput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>供应商</title></head>
<body>
<form id="form1" runat="server">
    <h3>供应商</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="hidItem" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelect" runat="server" Style="display: none" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:Button ID="btnCustomerInfo" runat="server" Text="基本信息" />
    <asp:Button ID="btnItemPrice" runat="server" Text="商品价格" />
    <asp:HiddenField ID="HLastID" runat="server" Value="5" />
    <asp:HiddenField ID="HLastName" runat="server" Value="btnBaseInfo" />
    编码：<asp:TextBox ID="txtSupcustNo" runat="server" />
    <asp:Label ID="lblAutoSet" runat="server"></asp:Label>
    名称：<asp:TextBox ID="txtSupName" runat="server" />
    联系人：<asp:TextBox ID="txtSupMan" runat="server" />
    助记码：<asp:TextBox ID="txtSubNo" runat="server" />
    其他1：<asp:TextBox ID="txtOther1" runat="server" />
    电话：<asp:TextBox ID="txtSupTel" runat="server" />
    地址：<asp:TextBox ID="txtSupAddr" runat="server" />
    传真：<asp:TextBox ID="txtSupFax" runat="server" />
    邮编：<asp:TextBox ID="txtZip" runat="server" />
    邮箱：<asp:TextBox ID="txtSupEmail" runat="server" />
    <asp:Label ID="lblSaleWay" runat="server">经营方式：</asp:Label>
    <asp:Label ID="lblCombRate" runat="server">联营扣率：</asp:Label>
    <asp:DropDownList ID="ddlSaleWay" runat="server" onchange="document.getElementById('hidChange').value = '1';" OnSelectedIndexChanged="ddlSaleWay_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtCombRate" runat="server" />
    <asp:TextBox ID="hidChange" runat="server" Style="display: none" />
    业务员：<uc:UCBaseCode ID="txtOperID" runat="server" />
    区域：<asp:DropDownList ID="ddlRegionNo" runat="server" />
    付款方式：<asp:DropDownList ID="ddlPayFlag" runat="server" />
    结账方式：<asp:DropDownList ID="ddlCheckOutFlag" runat="server" OnSelectedIndexChanged="CheckOutFlag_Changed" AutoPostBack="True"><asp:ListItem Value="0">临时指定</asp:ListItem><asp:ListItem Value="1">货到付款</asp:ListItem><asp:ListItem Value="2">指定账期</asp:ListItem><asp:ListItem Value="3">指定日期</asp:ListItem></asp:DropDownList>
    订货方式：<asp:DropDownList ID="ddlOrderFlag" runat="server" />
    <asp:Label ID="lblAccLevelC" runat="server">价格等级：</asp:Label>
    <asp:Label ID="lblpo_cycle" runat="server">采购周期：</asp:Label>
    <asp:TextBox ID="txtpo_cycle" runat="server" />
    <asp:DropDownList ID="ddlAccLevel" runat="server" OnSelectedIndexChanged="ddlAccLevel_Changed" AutoPostBack="True" />
    开户银行：<asp:TextBox ID="txtSupAcctBack" runat="server" />
    结账周期：<asp:TextBox ID="txtCheckOutDay" runat="server" />
    银行账号：<asp:TextBox ID="txtSupAcctNo" runat="server" />
    结账日期：<asp:TextBox ID="txtCheckOutDate" runat="server" />
    营业执照号：<asp:TextBox ID="txtShopCard" runat="server" />
    其他3：<asp:TextBox ID="txtOther3" runat="server" />
    注册类型：<asp:TextBox ID="txtRegType" runat="server" />
    类型：<asp:DropDownList ID="ddlSupType" runat="server" />
    <asp:Label ID="lblCreditAmt" runat="server">信用额度：</asp:Label>
    <asp:Label ID="lblAccLevelS" runat="server">供应商价格：</asp:Label>
    <asp:DropDownList ID="ddlAccLevelS" runat="server" />
    <asp:TextBox ID="txtCreditAmt" runat="server" />
    税号：<asp:TextBox ID="txtSupTaxNo" runat="server" />
    <asp:Label ID="lblAccLevel" runat="server">价格等级：</asp:Label>
    <asp:Label ID="lblOther1" runat="server">所属机构：</asp:Label>
    <asp:TextBox ID="txtAccLevel" runat="server" />
    <uc:UCBaseCode ID="ucOther1" runat="server" UCBaseType="Branch" />
    账户名称：<asp:TextBox ID="txtSupAcctName" runat="server" />
    <asp:Label ID="lblBackupAmt" runat="server">保底定额：</asp:Label>
    <asp:TextBox ID="txtBackupAmt" runat="server" />
    <asp:Label ID="lblDiscount" runat="server">代销扣率：</asp:Label>
    <asp:TextBox ID="txtDiscount" runat="server" />
    <asp:Label ID="lblvip" runat="server">会员：</asp:Label>
    <uc:UCBaseCode ID="ucvip" runat="server" />
    <asp:CheckBox ID="chkAsync_Vip" runat="server" Text="同步会员" OnCheckedChanged="Async_VipChange" AutoPostBack="True" />
    会员类型：<asp:DropDownList ID="card_type" runat="server" />
    <asp:Button ID="btn1AddCustomer" runat="server" Text="新增商品" />
    <input type="text" id="batchSelectGoods" runat="server" style="display: none" onchange="__doPostBack('btnBatchSelectGoods', '')" />
    <asp:Button ID="btnBatchSelectGoods" runat="server" OnClick="btnBatchSelectGoods_Click" Text="选择商品" OnClientClick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1', 'dialogWidth=800px;dialogHeight=480px;title=商品选择', 'batchSelectGoods'); return false;" />
    导入文件：<input type="file" id="fileUploadItemNo" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="Button1" Style="display: none" />
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    <asp:Button ID="btnUploadItemNo" runat="server" OnClick="btnUploadItemNo_Click" Text="导入" />
    <asp:Button ID="btn1DelCustomer" runat="server" Text="删除商品" />
    <asp:Button ID="btnRefreshItem" runat="server" OnClick="btnRefreshItem_Click" Text="btnRefreshItem" Style="display: none" />
    <asp:TextBox ID="hidCustomerCode" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCustomerIsDeleteRow" runat="server" Style="display: none" />
    <input type="hidden" id="classNo" runat="server" />
    <input type="hidden" id="ratio" runat="server" />
    <input type="hidden" id="price" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="scrollVal" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvItemList" runat="server" data-rowbox="hidCustomerCode" AutoGenerateColumns="false" OnCellEdit="gvItemList_CellEdit" OnBind="gvItemList_Bind"><Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="进价" GlobalFormat="Decimal4" />
        <tc3:EditCellField ColName="appointed_price" DataField="appointed_price" HeaderText="约定价格" GlobalFormat="Decimal4" AutoPostBack="True" />
        <tc3:BoundFieldEx ColName="profit_per" DataField="profit_per" HeaderText="毛利率" GlobalFormat="百分比" />
    </Columns></tc3:GridViewEx>
    <asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" />
    <table><tr><td id="trBranchNo" runat="server"></td></tr></table>
    <asp:Label ID="lblBranchNo" runat="server"></asp:Label>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:Button ID="btDelCustomerPrice" runat="server" OnClick="btDelCustomerPrice_Click" Text="删除" />
    <asp:Button ID="btnAdjust" runat="server" OnClick="btnAdjust_Click" Text="调价" />
<script type="text/javascript">
    /* 调价: asks for the class (empty: all), the ratio and the adjustment; btnRefreshItem then sets each item's
       调整后售价 = 进价 * 比率 + 调价. */
    function SelectAdjust() {
        var cls = prompt('商品类别（为空时调整全部商品）：', '');
        if (cls === null) return;
        var ratio = prompt('比率（调整后售价=进价*比率+调价）：', '1');
        if (ratio === null || isNaN(parseFloat(ratio))) return;
        var price = prompt('调价（调整后售价=进价*比率+调价）：', '0');
        if (price === null || isNaN(parseFloat(price))) return;
        document.getElementById('classNo').value = trim(cls);
        document.getElementById('ratio').value = parseFloat(ratio);
        document.getElementById('price').value = parseFloat(price);
        document.getElementById('btnRefreshItem').click();
    }
</script>
</form>
</body>
</html>
