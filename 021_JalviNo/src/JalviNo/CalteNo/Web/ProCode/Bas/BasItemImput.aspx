<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BasItemImput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCPictureUpload.ascx" TagName="UCPictureUpload" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>新增商品</title></head>
<body>
<form id="form1" runat="server">
    <h3>新增商品</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="hidBtnDelItem" runat="server" OnClick="hidBtnDelItem_Click" Text="hidBtnDelItem" Style="display: none" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Button ID="btn1AddSup" runat="server" Text="新增供应商" OnClientClick="_el('btAddSup').click(); return false;" />
    <asp:Button ID="btn1Attribute" runat="server" Text="属性" />
    <asp:Button ID="btn1AuxiliaryAttributes" runat="server" Text="辅助属性" />
    <asp:Button ID="btn1BranchPrice" runat="server" Text="门店价格" OnClientClick="_el('hidBranchPrice').click(); return false;" />
    <asp:Button ID="btn1DelBarcode" runat="server" Text="删除条码" OnClientClick="_el('btDelCode').click(); return false;" />
    <asp:Button ID="btn1DelSup" runat="server" Text="删除供应商" OnClientClick="_el('btDelSup').click(); return false;" />
    <asp:Button ID="btn1ItemInfo" runat="server" Text="基本信息" />
    <asp:Button ID="btn1Picture" runat="server" Text="图片" />
    <asp:Button ID="btn1PriceAttribute" runat="server" Text="价格" />
    <asp:Button ID="btn1Supcust" runat="server" Text="供应商" OnClientClick="_el('hidSupList').click(); return false;" />
    <asp:Button ID="btn1ZdyAttribute" runat="server" Text="自定义属性" />
    <asp:Button ID="btnAddBarcode" runat="server" Text="新增条码" OnClientClick="_el('btAddCode').click(); return false;" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
    <asp:Button ID="btnCustomer" runat="server" Text="客户" />
    <asp:Button ID="btnDown" runat="server" OnClick="btnUpDown_Click" Text="下一条" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnUp" runat="server" OnClick="btnUpDown_Click" Text="上一条" />
    <asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" OnCheckedChanged="cbxAdd_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxAdd2" runat="server" Text="复制新增" OnCheckedChanged="cbxAdd2_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxCheckItem" runat="server" Text="检查商品" OnCheckedChanged="cbxCheckItem_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxPrice" runat="server" Text="同步价格" OnCheckedChanged="cbxPrice_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbxuploadwxshop" runat="server" Text="上传微商城" OnCheckedChanged="cbxuploadwxshop_CheckedChanged" AutoPostBack="True" />
    <tc3:GridViewEx ID="gvCustomerList" runat="server" data-selbox="hidCustomerCode,hidCustomerIsDeleteRow" data-selcol="0,0" OnBind="gvCustomerList_Bind" OnCellEdit="gvCustomerList_CellEdit" OnRowDataBound="gvCustomerList_OnRowDataBound"><Columns><tc3:TemplateFieldEx ColName="row_no" HeaderText="行号" ColFlag="1" /></Columns></tc3:GridViewEx>
    <asp:HiddenField ID="hidBtnState" runat="server" />
    <asp:TextBox ID="hidCustomerCode" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCustomerIsDeleteRow" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDelStock" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidItem" runat="server" />
    <asp:TextBox ID="hidNOCode" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidRefreshid" runat="server" />
    <asp:HiddenField ID="hidSelectedItemType" runat="server" />
    <asp:TextBox ID="hidSupCode" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSupNo" runat="server" Style="display: none" />
    <asp:Label ID="labRemark" runat="server"></asp:Label>
    <asp:Label ID="lblBarcode" runat="server"></asp:Label>
    <asp:Label ID="lblBranchPrice" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <asp:Label ID="lblSupAlert" runat="server"></asp:Label>
    <asp:TextBox ID="pnlData" runat="server" Style="display: none" />
    <asp:HiddenField ID="stockTypeAlter" runat="server" />
    <div id="table2" runat="server"></div>
    <table><tr><td id="tdNF1" runat="server"></td></tr></table>
    <table><tr id="trNF1" runat="server"><td></td></tr></table>
    条码：<asp:TextBox ID="txtAddBarcode" runat="server" />
    毛利率：<asp:TextBox ID="txtMlRate" runat="server" />
    修改日期：<asp:TextBox ID="txtModiDate" runat="server" />
    修改人：<asp:TextBox ID="txtModiOper" runat="server" />
    <asp:HiddenField ID="txtSize" runat="server" />
    商品编号：<asp:TextBox ID="txtItemNo" runat="server" onchange="this.value = ProCode_Bas_BasItemImput.CheckItemNo(this.value).value;" />
    商品名称：<asp:TextBox ID="txtItemName" runat="server" />
    <asp:Label ID="zbm" runat="server" />自编码：<asp:TextBox ID="txtSubNo" runat="server" />
    助记符：<asp:TextBox ID="txtHelpCode" runat="server" />
    品牌：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="TrandMark" PageName="SupplierInput" />
    商品名称补充：<asp:TextBox ID="txtSubName" runat="server" />
    商品类别：<uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" PageName="SupplierInput" />
    商品规格：<asp:TextBox ID="txtItemSize" runat="server" />
    主供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    单位：<asp:TextBox ID="txtUnitNo" runat="server" />
    供应商类型：<asp:TextBox ID="txtSupFlag" runat="server" />
    <asp:Label ID="lblCombRate" runat="server"></asp:Label>
    联营扣率：<asp:TextBox ID="txtCombRate" runat="server" />
    采购规格：<asp:TextBox ID="txtPurchaseSpec" runat="server" />
    商品属性：<asp:DropDownList ID="ddlItemType" runat="server" OnSelectedIndexChanged="ddlItemType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">普通商品</asp:ListItem><asp:ListItem Value="1">捆绑商品</asp:ListItem><asp:ListItem Value="2">制单拆分</asp:ListItem><asp:ListItem Value="3">制单组合</asp:ListItem></asp:DropDownList>
    计量方式：<asp:DropDownList ID="ddlMeasureFlag" runat="server"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">称重</asp:ListItem></asp:DropDownList>
    进价：<asp:TextBox ID="txtPrice" runat="server" />
    零售价：<asp:TextBox ID="txtSalePrice" runat="server" />
    批发价：<asp:TextBox ID="txtBasePrice" runat="server" />
    最低售价：<asp:TextBox ID="txtSaleMinPrice" runat="server" />
    促销价：<asp:TextBox ID="txtSchemePrice" runat="server" />
    会员价：<asp:TextBox ID="txtVipPrice" runat="server" />
    奶粉阶段：<asp:DropDownList ID="ddMilkStage" runat="server" />
    <asp:CheckBox ID="ckStock" runat="server" Text="库存管理" OnCheckedChanged="ckStock_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckDiscount" runat="server" Text="参加会员折扣" />
    <asp:CheckBox ID="ckChangePrice" runat="server" Text="允许改价" />
    <asp:CheckBox ID="ckPresentPrice" runat="server" Text="允许赠品" />
    <asp:CheckBox ID="ckPoint" runat="server" Text="是否积分" />
    <asp:CheckBox ID="ckBranchPrice" runat="server" Text="门店定价" />
    <asp:CheckBox ID="ckTryflag" runat="server" Text="允许试吃品" OnCheckedChanged="ckTryflag_OnCheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckDayClear" runat="server" Text="单日清零" OnCheckedChanged="ckDayClear_OnCheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckVipMarkPercentageCompute" runat="server" Text="会员指定时按比例计算" />
    <asp:CheckBox ID="ckFocus" runat="server" Text="会员关注度" />
    <asp:CheckBox ID="ckHigh" runat="server" Text="高值耗材" />
    <asp:CheckBox ID="ckIsMilk" runat="server" Text="奶粉" OnCheckedChanged="ckIsMilk_OnCheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="ckPromotionFlag" runat="server" Text="参加赠品活动" />
    供方产品号：<asp:TextBox ID="txtItemSupcust" runat="server" />
    产地：<asp:TextBox ID="txtProductArea" runat="server" />
    英文名称：<asp:TextBox ID="txtEnglishName" runat="server" />
    保质天数：<asp:TextBox ID="txtValidDays" runat="server" />
    补货周期：<asp:TextBox ID="txtPoCycle" runat="server" />
    进项税率：<asp:TextBox ID="txtPurchaseTax" runat="server" />
    销项税率：<asp:TextBox ID="txtSaleTax" runat="server" />
    商品状态：<asp:DropDownList ID="ddlSaleFlag" runat="server" OnSelectedIndexChanged="ddlSaleFlag_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">停售</asp:ListItem><asp:ListItem Value="2">淘汰</asp:ListItem><asp:ListItem Value="3">停购</asp:ListItem></asp:DropDownList>
    备注：<asp:TextBox ID="txtItemRemark" runat="server" />
    <asp:CheckBox ID="ckBaseSnFlag" runat="server" Text="批发价管理" OnCheckedChanged="ckBaseSnFlag_SelectedIndexChanged" AutoPostBack="True" />
    提成方式：<asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList>
    提成：<asp:TextBox ID="txtRate" runat="server" />
    库存控制方式：<asp:DropDownList ID="ddlListStockType" runat="server" OnSelectedIndexChanged="ddlListStockType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="B">标准</asp:ListItem><asp:ListItem Value="P">批次</asp:ListItem></asp:DropDownList>
    会员积分比例：<asp:TextBox ID="txtVipAccNum" runat="server" />
    使用天数：<asp:TextBox ID="txtUseDays" runat="server" />
    包装系数：<asp:TextBox ID="txtPackageRatio" runat="server" />
    滞销天数：<asp:TextBox ID="txtNotSaleDays" runat="server" />
    临期1级时间：<asp:TextBox ID="txtFirst_remind" runat="server" />
    临期2级时间：<asp:TextBox ID="txtSecond_remind" runat="server" />
    临期3级时间：<asp:TextBox ID="txtThird_remind" runat="server" />
    录入人：<asp:TextBox ID="txtBuildMan" runat="server" />
    录入人编号：<asp:TextBox ID="txtBuildNo" runat="server" />
    录入日期：<asp:TextBox ID="txtBuildDate" runat="server" />
    会员价2：<asp:TextBox ID="txtVipPrice2" runat="server" />
    会员价3：<asp:TextBox ID="txtVipPrice3" runat="server" />
    会员价4：<asp:TextBox ID="txtVipPrice4" runat="server" />
    会员价5：<asp:TextBox ID="txtVipPrice5" runat="server" />
    批发价1：<asp:TextBox ID="txtBasePrice1" runat="server" />
    批发价2：<asp:TextBox ID="txtBasePrice2" runat="server" />
    批发价3：<asp:TextBox ID="txtBasePrice3" runat="server" />
    批发价4：<asp:TextBox ID="txtBasePrice4" runat="server" />
    批发价5：<asp:TextBox ID="txtBasePrice5" runat="server" />
    批发价6：<asp:TextBox ID="txtBasePrice6" runat="server" />
    批发价7：<asp:TextBox ID="txtBasePrice7" runat="server" />
    批发价8：<asp:TextBox ID="txtBasePrice8" runat="server" />
    <tc3:GridViewEx ID="gvBarcodeList" runat="server" data-selbox="hidNOCode" data-selcol="1" OnBind="gvBarcodeList_Bind" OnCellEdit="gvBarcodeList_CellEdit"></tc3:GridViewEx>
    <table><tr id="trProCode1" runat="server"><td><asp:Label ID="lbZdy1" runat="server"></asp:Label><uc:UCBaseCode ID="txtProCode1" runat="server" /></td></tr></table>
    <table><tr id="trProCode2" runat="server"><td><asp:Label ID="lbZdy2" runat="server"></asp:Label><uc:UCBaseCode ID="txtProCode2" runat="server" /></td></tr></table>
    <table><tr id="trProCode3" runat="server"><td><asp:Label ID="lbZdy3" runat="server"></asp:Label><uc:UCBaseCode ID="txtProCode3" runat="server" /></td></tr></table>
    <table><tr id="trProCode4" runat="server"><td><asp:Label ID="lbZdy4" runat="server"></asp:Label><uc:UCBaseCode ID="txtProCode4" runat="server" /></td></tr></table>
    <table><tr id="trProCode5" runat="server"><td><asp:Label ID="lbZdy5" runat="server"></asp:Label><uc:UCBaseCode ID="txtProCode5" runat="server" /></td></tr></table>
    <table><tr id="trProCode6" runat="server"><td><asp:Label ID="lbZdy6" runat="server"></asp:Label><uc:UCBaseCode ID="txtProCode6" runat="server" /></td></tr></table>
    <table><tr id="trProCode7" runat="server"><td><asp:Label ID="lbZdy7" runat="server"></asp:Label><uc:UCBaseCode ID="ucProCode7" runat="server" /><asp:TextBox ID="txtProCode7" runat="server" /></td></tr></table>
    <table><tr id="trProCode8" runat="server"><td><asp:Label ID="lbZdy8" runat="server"></asp:Label><uc:UCBaseCode ID="ucProCode8" runat="server" /><asp:TextBox ID="txtProCode8" runat="server" /></td></tr></table>
    <table><tr id="trProCode9" runat="server"><td><asp:Label ID="lbZdy9" runat="server"></asp:Label><uc:UCBaseCode ID="ucProCode9" runat="server" /><asp:TextBox ID="txtProCode9" runat="server" /></td></tr></table>
    商品图片：<uc:UCPictureUpload ID="upLoadImg" runat="server" />
    <tc3:GridViewEx ID="gvSupList" runat="server" data-selbox="hidSupCode,hidIsDeleteRow" data-selcol="0,0" OnCellEdit="gvSupList_CellEdit" OnBind="gvSupList_Bind" OnRowDataBound="gvSupList_OnRowDataBound"><Columns><tc3:TemplateFieldEx ColName="row_no" HeaderText="行号" ColFlag="1" /></Columns></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvBranchList" runat="server" OnBind="gvBranchList_Bind" OnRowDataBound="gvBranchList_OnRowDataBound"></tc3:GridViewEx>
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:Button ID="btnUpDown" runat="server" OnClick="btnUpDown_Click" Text="btnUpDown" Style="display: none" />
    <asp:Button ID="hidSupList" runat="server" OnClick="hidSupList_Click" Text="hidSupList" Style="display: none" />
    <asp:Button ID="btnHid" runat="server" OnClick="btnHid_Click" Text="btnHid" Style="display: none" />
    <asp:Button ID="btDelCode" runat="server" OnClick="btDelCode_Click" Text="btDelCode" Style="display: none" />
    <asp:Button ID="btAddCode" runat="server" OnClick="btAddCode_Click" Text="btAddCode" Style="display: none" />
    <asp:Button ID="btDelSup" runat="server" OnClick="btDelSup_Click" Text="btDelSup" Style="display: none" />
    <asp:Button ID="btAddSup" runat="server" OnClick="btAddSup_Click" Text="btAddSup" Style="display: none" />
    <asp:Button ID="btAddCustomer" runat="server" OnClick="btAddCustomer_Click" Text="新增客户" />
    <asp:Button ID="btDelCustomer" runat="server" OnClick="btDelCustomer_Click" Text="删除客户" />
    <asp:Button ID="hidBranchPrice" runat="server" OnClick="hidBranchPrice_Click" Text="hidBranchPrice" Style="display: none" />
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
