<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BasItemImput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCPictureUpload.ascx" TagName="UCPictureUpload" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="hidBtnDelItem" runat="server" OnClick="hidBtnDelItem_Click" Text="hidBtnDelItem" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Button ID="btn1AddSup" runat="server" Text="btn1AddSup" />
    <asp:Button ID="btn1Attribute" runat="server" Text="btn1Attribute" />
    <asp:Button ID="btn1AuxiliaryAttributes" runat="server" Text="btn1AuxiliaryAttributes" />
    <asp:Button ID="btn1BranchPrice" runat="server" Text="btn1BranchPrice" />
    <asp:Button ID="btn1DelBarcode" runat="server" Text="btn1DelBarcode" />
    <asp:Button ID="btn1DelSup" runat="server" Text="btn1DelSup" />
    <asp:Button ID="btn1ItemInfo" runat="server" Text="btn1ItemInfo" />
    <asp:Button ID="btn1Picture" runat="server" Text="btn1Picture" />
    <asp:Button ID="btn1PriceAttribute" runat="server" Text="btn1PriceAttribute" />
    <asp:Button ID="btn1Supcust" runat="server" Text="btn1Supcust" />
    <asp:Button ID="btn1ZdyAttribute" runat="server" Text="btn1ZdyAttribute" />
    <asp:Button ID="btnAddBarcode" runat="server" Text="btnAddBarcode" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="btnCopy" />
    <asp:Button ID="btnCustomer" runat="server" Text="btnCustomer" />
    <asp:Button ID="btnDown" runat="server" Text="btnDown" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnUp" runat="server" Text="btnUp" />
    <asp:CheckBox ID="cbxAdd" runat="server" OnCheckedChanged="cbxAdd_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxAdd2" runat="server" OnCheckedChanged="cbxAdd2_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxCheckItem" runat="server" OnCheckedChanged="cbxCheckItem_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxPrice" runat="server" OnCheckedChanged="cbxPrice_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxuploadwxshop" runat="server" OnCheckedChanged="cbxuploadwxshop_CheckedChanged" AutoPostBack="True" />
    <tc3:GridViewEx ID="gvCustomerList" runat="server" OnBind="gvCustomerList_Bind" OnCellEdit="gvCustomerList_CellEdit" OnRowDataBound="gvCustomerList_OnRowDataBound"></tc3:GridViewEx>
    <asp:HiddenField ID="hidBtnState" runat="server" />
    <asp:TextBox ID="hidCustomerCode" runat="server" />
    <asp:TextBox ID="hidCustomerIsDeleteRow" runat="server" />
    <asp:TextBox ID="hidDelStock" runat="server" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" />
    <asp:HiddenField ID="hidItem" runat="server" />
    <asp:TextBox ID="hidNOCode" runat="server" />
    <asp:HiddenField ID="hidRefreshid" runat="server" />
    <asp:HiddenField ID="hidSelectedItemType" runat="server" />
    <asp:TextBox ID="hidSupCode" runat="server" />
    <asp:TextBox ID="hidSupNo" runat="server" />
    <asp:Label ID="labRemark" runat="server"></asp:Label>
    <asp:Label ID="lbZdy1" runat="server"></asp:Label>
    <asp:Label ID="lbZdy2" runat="server"></asp:Label>
    <asp:Label ID="lbZdy3" runat="server"></asp:Label>
    <asp:Label ID="lbZdy4" runat="server"></asp:Label>
    <asp:Label ID="lbZdy5" runat="server"></asp:Label>
    <asp:Label ID="lbZdy6" runat="server"></asp:Label>
    <asp:Label ID="lbZdy7" runat="server"></asp:Label>
    <asp:Label ID="lbZdy8" runat="server"></asp:Label>
    <asp:Label ID="lbZdy9" runat="server"></asp:Label>
    <asp:Label ID="lblBarcode" runat="server"></asp:Label>
    <asp:Label ID="lblBranchPrice" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <asp:Label ID="lblSupAlert" runat="server"></asp:Label>
    <asp:TextBox ID="pnlData" runat="server" />
    <asp:HiddenField ID="stockTypeAlter" runat="server" />
    <div id="table2" runat="server"></div>
    <table><tr><td id="tdNF1" runat="server"></td></tr></table>
    <table><tr id="trNF1" runat="server"><td></td></tr></table>
    <table><tr id="trProCode1" runat="server"><td></td></tr></table>
    <table><tr id="trProCode2" runat="server"><td></td></tr></table>
    <table><tr id="trProCode3" runat="server"><td></td></tr></table>
    <table><tr id="trProCode4" runat="server"><td></td></tr></table>
    <table><tr id="trProCode5" runat="server"><td></td></tr></table>
    <table><tr id="trProCode6" runat="server"><td></td></tr></table>
    <table><tr id="trProCode7" runat="server"><td></td></tr></table>
    <table><tr id="trProCode8" runat="server"><td></td></tr></table>
    <table><tr id="trProCode9" runat="server"><td></td></tr></table>
    <asp:TextBox ID="txtAddBarcode" runat="server" />
    <asp:TextBox ID="txtMlRate" runat="server" />
    <asp:TextBox ID="txtModiDate" runat="server" />
    <asp:TextBox ID="txtModiOper" runat="server" />
    <asp:HiddenField ID="txtSize" runat="server" />
    <asp:TextBox ID="zbm" runat="server" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <asp:TextBox ID="txtItemName" runat="server" />
    <asp:TextBox ID="txtSubNo" runat="server" />
    <asp:TextBox ID="txtHelpCode" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtSubName" runat="server" />
    <uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    <asp:TextBox ID="txtItemSize" runat="server" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <asp:TextBox ID="txtUnitNo" runat="server" />
    <asp:TextBox ID="txtSupFlag" runat="server" />
    <asp:Label ID="lblCombRate" runat="server"></asp:Label>
    <asp:TextBox ID="txtCombRate" runat="server" />
    <asp:TextBox ID="txtPurchaseSpec" runat="server" />
    <asp:DropDownList ID="ddlItemType" runat="server" OnSelectedIndexChanged="ddlItemType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">普通商品</asp:ListItem><asp:ListItem Value="1">捆绑商品</asp:ListItem><asp:ListItem Value="2">制单拆分</asp:ListItem><asp:ListItem Value="3">制单组合</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddlMeasureFlag" runat="server"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">称重</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtPrice" runat="server" />
    <asp:TextBox ID="txtSalePrice" runat="server" />
    <asp:TextBox ID="txtBasePrice" runat="server" />
    <asp:TextBox ID="txtSaleMinPrice" runat="server" />
    <asp:TextBox ID="txtSchemePrice" runat="server" />
    <asp:TextBox ID="txtVipPrice" runat="server" />
    <asp:DropDownList ID="ddMilkStage" runat="server" />
    <asp:CheckBox ID="ckStock" runat="server" OnCheckedChanged="ckStock_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckDiscount" runat="server" />
    <asp:CheckBox ID="ckChangePrice" runat="server" />
    <asp:CheckBox ID="ckPresentPrice" runat="server" />
    <asp:CheckBox ID="ckPoint" runat="server" />
    <asp:CheckBox ID="ckBranchPrice" runat="server" />
    <asp:CheckBox ID="ckTryflag" runat="server" OnCheckedChanged="ckTryflag_OnCheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckDayClear" runat="server" OnCheckedChanged="ckDayClear_OnCheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckVipMarkPercentageCompute" runat="server" />
    <asp:CheckBox ID="ckFocus" runat="server" />
    <asp:CheckBox ID="ckHigh" runat="server" />
    <asp:CheckBox ID="ckIsMilk" runat="server" OnCheckedChanged="ckIsMilk_OnCheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckPromotionFlag" runat="server" />
    <asp:TextBox ID="txtItemSupcust" runat="server" />
    <asp:TextBox ID="txtProductArea" runat="server" />
    <asp:TextBox ID="txtEnglishName" runat="server" />
    <asp:TextBox ID="txtValidDays" runat="server" />
    <asp:TextBox ID="txtPoCycle" runat="server" />
    <asp:TextBox ID="txtPurchaseTax" runat="server" />
    <asp:TextBox ID="txtSaleTax" runat="server" />
    <asp:DropDownList ID="ddlSaleFlag" runat="server" OnSelectedIndexChanged="ddlSaleFlag_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">停售</asp:ListItem><asp:ListItem Value="2">淘汰</asp:ListItem><asp:ListItem Value="3">停购</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtItemRemark" runat="server" />
    <asp:CheckBox ID="ckBaseSnFlag" runat="server" />
    <asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtRate" runat="server" />
    <asp:DropDownList ID="ddlListStockType" runat="server" OnSelectedIndexChanged="ddlListStockType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="B">标准</asp:ListItem><asp:ListItem Value="P">批次</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtVipAccNum" runat="server" />
    <asp:TextBox ID="txtUseDays" runat="server" />
    <asp:TextBox ID="txtPackageRatio" runat="server" />
    <asp:TextBox ID="txtNotSaleDays" runat="server" />
    <asp:TextBox ID="txtFirst_remind" runat="server" />
    <asp:TextBox ID="txtSecond_remind" runat="server" />
    <asp:TextBox ID="txtThird_remind" runat="server" />
    <asp:TextBox ID="txtBuildMan" runat="server" />
    <asp:TextBox ID="txtBuildNo" runat="server" />
    <asp:TextBox ID="txtBuildDate" runat="server" />
    <asp:TextBox ID="txtVipPrice2" runat="server" />
    <asp:TextBox ID="txtVipPrice3" runat="server" />
    <asp:TextBox ID="txtVipPrice4" runat="server" />
    <asp:TextBox ID="txtVipPrice5" runat="server" />
    <asp:TextBox ID="txtBasePrice1" runat="server" />
    <asp:TextBox ID="txtBasePrice2" runat="server" />
    <asp:TextBox ID="txtBasePrice3" runat="server" />
    <asp:TextBox ID="txtBasePrice4" runat="server" />
    <asp:TextBox ID="txtBasePrice5" runat="server" />
    <asp:TextBox ID="txtBasePrice6" runat="server" />
    <asp:TextBox ID="txtBasePrice7" runat="server" />
    <asp:TextBox ID="txtBasePrice8" runat="server" />
    <tc3:GridViewEx ID="gvBarcodeList" runat="server" OnBind="gvBarcodeList_Bind" OnCellEdit="gvBarcodeList_CellEdit"></tc3:GridViewEx>
    <uc:UCBaseCode ID="txtProCode1" runat="server" />
    <uc:UCBaseCode ID="txtProCode2" runat="server" />
    <uc:UCBaseCode ID="txtProCode3" runat="server" />
    <uc:UCBaseCode ID="txtProCode4" runat="server" />
    <uc:UCBaseCode ID="txtProCode5" runat="server" />
    <uc:UCBaseCode ID="txtProCode6" runat="server" />
    <uc:UCBaseCode ID="ucProCode7" runat="server" />
    <asp:TextBox ID="txtProCode7" runat="server" />
    <uc:UCBaseCode ID="ucProCode8" runat="server" />
    <asp:TextBox ID="txtProCode8" runat="server" />
    <uc:UCBaseCode ID="ucProCode9" runat="server" />
    <asp:TextBox ID="txtProCode9" runat="server" />
    <uc:UCPictureUpload ID="upLoadImg" runat="server" />
    <tc3:GridViewEx ID="gvSupList" runat="server" OnCellEdit="gvSupList_CellEdit" OnBind="gvSupList_Bind" OnRowDataBound="gvSupList_OnRowDataBound"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvBranchList" runat="server" OnBind="gvBranchList_Bind" OnRowDataBound="gvBranchList_OnRowDataBound"></tc3:GridViewEx>
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:Button ID="btnUpDown" runat="server" OnClick="btnUpDown_Click" Text="btnUpDown" />
    <asp:Button ID="hidSupList" runat="server" OnClick="hidSupList_Click" Text="hidSupList" />
    <asp:Button ID="btnHid" runat="server" OnClick="btnHid_Click" Text="btnHid" />
    <asp:Button ID="btDelCode" runat="server" OnClick="btDelCode_Click" Text="btDelCode" />
    <asp:Button ID="btAddCode" runat="server" OnClick="btAddCode_Click" Text="btAddCode" />
    <asp:Button ID="btDelSup" runat="server" OnClick="btDelSup_Click" Text="btDelSup" />
    <asp:Button ID="btAddSup" runat="server" OnClick="btAddSup_Click" Text="btAddSup" />
    <asp:Button ID="btAddCustomer" runat="server" OnClick="btAddCustomer_Click" Text="btAddCustomer" />
    <asp:Button ID="btDelCustomer" runat="server" OnClick="btDelCustomer_Click" Text="btDelCustomer" />
    <asp:Button ID="hidBranchPrice" runat="server" OnClick="hidBranchPrice_Click" Text="hidBranchPrice" />
<script type="text/javascript">
    /* 保存: the prices are compared as the save compares them (the minimum price may not exceed the retail price). */
    function ComparisonValue() {
        var sale = parseFloat(document.getElementById('txtSalePrice').value) || 0;
        var min = parseFloat(document.getElementById('txtSaleMinPrice').value) || 0;
        if (sale < min) {
            alert('最低售价不能大于零售价');
            document.getElementById('txtSaleMinPrice').focus();
            return false;
        }
        return true;
    }
    /* 库存控制方式 changed by the user: the save's postback checks the new way against the item (stockTypeAlter = 1). */
    function checkListStockType() {
        document.getElementById('stockTypeAlter').value = '1';
    }
    /* 上一条/下一条 at the end of the list's page: on yes, the item list (the opener) turns to the previous/next page. */
    function gvNext(msg, btnId) {
        if (!confirm(msg)) return;
        var w = Doc.parentModalDialog();
        var id = btnId == 'btnUp' ? 'hidbtnOn' : 'hidbtnNext';
        var b = w.document.getElementById(id) || w.document.querySelector('[id$="_' + id + '"]');
        if (b) b.click();
    }
</script>
</form>
</body>
</html>
