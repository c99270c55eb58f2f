<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Pur_SupplierInput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:TextBox ID="hidSelect" runat="server" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:Button ID="btnCustomerInfo" runat="server" Text="btnCustomerInfo" />
    <asp:Button ID="btnItemPrice" runat="server" Text="btnItemPrice" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:TextBox ID="txtSupcustNo" runat="server" />
    <asp:Label ID="lblAutoSet" runat="server"></asp:Label>
    <asp:TextBox ID="txtSupName" runat="server" />
    <asp:TextBox ID="txtSupMan" runat="server" />
    <asp:TextBox ID="txtSubNo" runat="server" />
    <asp:TextBox ID="txtOther1" runat="server" />
    <asp:TextBox ID="txtSupTel" runat="server" />
    <asp:TextBox ID="txtSupAddr" runat="server" />
    <asp:TextBox ID="txtSupFax" runat="server" />
    <asp:TextBox ID="txtZip" runat="server" />
    <asp:TextBox ID="txtSupEmail" runat="server" />
    <asp:Label ID="lblSaleWay" runat="server"></asp:Label>
    <asp:Label ID="lblCombRate" runat="server"></asp:Label>
    <asp:DropDownList ID="ddlSaleWay" runat="server" OnSelectedIndexChanged="ddlSaleWay_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtCombRate" runat="server" />
    <asp:TextBox ID="hidChange" runat="server" />
    <uc:UCBaseCode ID="txtOperID" runat="server" />
    <asp:DropDownList ID="ddlRegionNo" runat="server" />
    <asp:DropDownList ID="ddlPayFlag" runat="server" />
    <asp:DropDownList ID="ddlCheckOutFlag" runat="server" />
    <asp:DropDownList ID="ddlOrderFlag" runat="server" />
    <asp:Label ID="lblAccLevelC" runat="server"></asp:Label>
    <asp:Label ID="lblpo_cycle" runat="server"></asp:Label>
    <asp:TextBox ID="txtpo_cycle" runat="server" />
    <asp:DropDownList ID="ddlAccLevel" runat="server" />
    <asp:TextBox ID="txtSupAcctBack" runat="server" />
    <asp:TextBox ID="txtCheckOutDay" runat="server" />
    <asp:TextBox ID="txtSupAcctNo" runat="server" />
    <asp:TextBox ID="txtCheckOutDate" runat="server" />
    <asp:TextBox ID="txtShopCard" runat="server" />
    <asp:TextBox ID="txtOther3" runat="server" />
    <asp:TextBox ID="txtRegType" runat="server" />
    <asp:DropDownList ID="ddlSupType" runat="server" />
    <asp:Label ID="lblCreditAmt" runat="server"></asp:Label>
    <asp:Label ID="lblAccLevelS" runat="server"></asp:Label>
    <asp:DropDownList ID="ddlAccLevelS" runat="server" />
    <asp:TextBox ID="txtCreditAmt" runat="server" />
    <asp:TextBox ID="txtSupTaxNo" runat="server" />
    <asp:Label ID="lblAccLevel" runat="server"></asp:Label>
    <asp:Label ID="lblOther1" runat="server"></asp:Label>
    <asp:TextBox ID="txtAccLevel" runat="server" />
    <uc:UCBaseCode ID="ucOther1" runat="server" />
    <asp:TextBox ID="txtSupAcctName" runat="server" />
    <asp:Label ID="lblBackupAmt" runat="server"></asp:Label>
    <asp:TextBox ID="txtBackupAmt" runat="server" />
    <asp:Label ID="lblDiscount" runat="server"></asp:Label>
    <asp:TextBox ID="txtDiscount" runat="server" />
    <asp:Label ID="lblvip" runat="server"></asp:Label>
    <uc:UCBaseCode ID="ucvip" runat="server" />
    <asp:CheckBox ID="chkAsync_Vip" runat="server" />
    <asp:DropDownList ID="card_type" runat="server" />
    <asp:Button ID="btn1AddCustomer" runat="server" Text="btn1AddCustomer" />
    <input type="text" id="batchSelectGoods" runat="server" />
    <asp:Button ID="btnBatchSelectGoods" runat="server" OnClick="btnBatchSelectGoods_Click" Text="btnBatchSelectGoods" />
    <input type="file" id="fileUploadItemNo" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="Button1" />
    <input type="text" id="hideFileName" runat="server" />
    <asp:Button ID="btnUploadItemNo" runat="server" OnClick="btnUploadItemNo_Click" Text="btnUploadItemNo" />
    <asp:Button ID="btn1DelCustomer" runat="server" Text="btn1DelCustomer" />
    <asp:Button ID="btnRefreshItem" runat="server" OnClick="btnRefreshItem_Click" Text="btnRefreshItem" />
    <asp:TextBox ID="hidCustomerCode" runat="server" />
    <asp:TextBox ID="hidCustomerIsDeleteRow" runat="server" />
    <input type="hidden" id="classNo" runat="server" />
    <input type="hidden" id="ratio" runat="server" />
    <input type="hidden" id="price" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="scrollVal" runat="server" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnCellEdit="gvItemList_CellEdit" OnBind="gvItemList_Bind"></tc3:GridViewEx>
    <asp:CheckBox ID="cbxAdd" runat="server" />
    <table><tr><td id="trBranchNo" runat="server"></td></tr></table>
    <asp:Label ID="lblBranchNo" runat="server"></asp:Label>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="btnCopy" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:Button ID="btDelCustomerPrice" runat="server" OnClick="btDelCustomerPrice_Click" Text="btDelCustomerPrice" />
    <asp:Button ID="btnAdjust" runat="server" OnClick="btnAdjust_Click" Text="btnAdjust" />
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
