<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemAllUpdateOther" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品批量修改(其他)</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品批量修改(其他)</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    门店：<uc:UCBaseCode ID="txtBranchNO" runat="server" UCBaseType="Branch" />
    <table><tr id="trBrand" runat="server"><td></td></tr></table>
    品牌：<uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <table><tr id="trCls" runat="server"><td></td></tr></table>
    类别：<uc:UCBaseCode ID="txtCls" runat="server" UCBaseType="ItemCls" />
    <asp:CheckBox ID="rd0" runat="server" Text="修改品牌" />
    新品牌：<uc:UCBaseCode ID="txtNewBrand" runat="server" UCBaseType="TrandMark" />
    <asp:CheckBox ID="rd1" runat="server" Text="修改商品状态" />
    商品状态：<asp:DropDownList ID="ddlItemStatusFlag" runat="server" />
    <asp:CheckBox ID="rd8" runat="server" Text="修改类别" />
    新类别：<uc:UCBaseCode ID="txtNewCls" runat="server" UCBaseType="ItemCls" />
    <asp:CheckBox ID="rd10" runat="server" Text="修改供应商" />
    新供应商：<uc:UCBaseCode ID="txtNewSup" runat="server" UCBaseType="Supplier" />
    <asp:CheckBox ID="rd12" runat="server" Text="修改进项税" />
    进项税：<asp:TextBox ID="txtPurchaseTax" runat="server" />
    <asp:CheckBox ID="rd13" runat="server" Text="修改销项税" />
    销项税：<asp:TextBox ID="txtSaleTax" runat="server" />
    <asp:CheckBox ID="rd2" runat="server" Text="门店定价" />
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoBranchPriceInputY" runat="server" GroupName="rdoBranchPriceInput" Text="是" />
    <asp:RadioButton ID="rdoBranchPriceInputN" runat="server" GroupName="rdoBranchPriceInput" Text="否" />
    <asp:CheckBox ID="rd3" runat="server" Text="允许改价" />
    <asp:Panel ID="Panel2" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoChangePriceInputY" runat="server" GroupName="rdoChangePriceInput" Text="是" />
    <asp:RadioButton ID="rdoChangePriceInputN" runat="server" GroupName="rdoChangePriceInput" Text="否" />
    <asp:CheckBox ID="rd4" runat="server" Text="参加会员折扣" />
    <asp:Panel ID="Panel3" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoCPriceInputY" runat="server" GroupName="rdoCPriceInput" Text="是" />
    <asp:RadioButton ID="rdoCPriceInputN" runat="server" GroupName="rdoCPriceInput" Text="否" />
    <asp:CheckBox ID="rd5" runat="server" Text="允许赠品" />
    <asp:Panel ID="Panel4" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoPresentItemInputY" runat="server" GroupName="rdoPresentItemInput" Text="是" />
    <asp:RadioButton ID="rdoPresentItemInputN" runat="server" GroupName="rdoPresentItemInput" Text="否" />
    <asp:CheckBox ID="rd6" runat="server" Text="是否积分" />
    <asp:Panel ID="Panel5" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoPointInputY" runat="server" GroupName="rdoPointInput" Text="是" />
    <asp:RadioButton ID="rdoPointInputN" runat="server" GroupName="rdoPointInput" Text="否" />
    <asp:CheckBox ID="rd7" runat="server" Text="管理库存" />
    <asp:Panel ID="Panel6" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoStockInputY" runat="server" GroupName="rdoStockInput" Text="是" />
    <asp:RadioButton ID="rdoStockInputN" runat="server" GroupName="rdoStockInput" Text="否" />
    <asp:CheckBox ID="chkPromotion" runat="server" Text="参加促销" />
    <asp:Panel ID="Panel8" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoPromotionY" runat="server" GroupName="rdoPromotion" Text="是" />
    <asp:RadioButton ID="rdoPromotionN" runat="server" GroupName="rdoPromotion" Text="否" />
    <asp:CheckBox ID="rdHYYYTC" runat="server" Text="会员营业员提成" />
    <asp:Panel ID="Panel7" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoHYYYTCY" runat="server" GroupName="rdoHYYYTC" Text="是" />
    <asp:RadioButton ID="rdoHYYYTCN" runat="server" GroupName="rdoHYYYTC" Text="否" />
    <asp:CheckBox ID="chkIsFocus" runat="server" Text="会员关注度" />
    <asp:Panel ID="Panel9" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoIsFocusY" runat="server" GroupName="rdoIsFocus" Text="是" />
    <asp:RadioButton ID="rdoIsFocusN" runat="server" GroupName="rdoIsFocus" Text="否" />
    <asp:CheckBox ID="rdChangePrice" runat="server" Text="商品改价" />
    修改价格：<asp:DropDownList ID="ddlPrice" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList>
    ＝<asp:DropDownList ID="ddlPriceMulVal" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList>
    比率：<asp:TextBox ID="txtDiscount" runat="server" />
    小数位：<asp:DropDownList ID="ddlPricePoint" runat="server" />
    <table><tr id="trVipAccNum" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="chkVipAccNum" runat="server" Text="修改积分值" />
    积分价格：<asp:DropDownList ID="ddlVipAccNumPrice" runat="server" />
    积分值计算比率：<asp:TextBox ID="txtVipAccNumRate" runat="server" />
    小数位：<asp:DropDownList ID="ddlVipAccNumPricePoint" runat="server" />
    <asp:CheckBox ID="rd9" runat="server" Text="到期预警" />
    一级：<asp:TextBox ID="txtFirst_remind" runat="server" />
    二级：<asp:TextBox ID="txtSecond_remind" runat="server" />
    三级：<asp:TextBox ID="txtThird_remind" runat="server" />
    <asp:CheckBox ID="rdRateType" runat="server" Text="修改提成" />
    提成方式：<asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList>
    提成：<asp:TextBox ID="txtRate" runat="server" />
    <asp:CheckBox ID="rd14" runat="server" Text="修改代销扣率" />
    代销扣率：<asp:TextBox ID="txtSupCombRate" runat="server" />
    <asp:CheckBox ID="rd11" runat="server" Text="修改联营扣率" />
    联营扣率：<asp:TextBox ID="txtSupcustRate" runat="server" />
    <asp:CheckBox ID="rd15" runat="server" Text="修改进货规格" />
    进货规格：<asp:TextBox ID="txtPurchaseSpec" runat="server" />
    <asp:CheckBox ID="chkJJ" runat="server" Text="修改计量方式" />
    计量方式：<asp:DropDownList ID="ddlMeasureFlag" runat="server"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">称重</asp:ListItem></asp:DropDownList>
    <asp:PlaceHolder ID="phMoreUpdate" runat="server" />
    <table><tr id="trProCode7" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="chkProCode7" runat="server" Text="修改" />
    <asp:Label ID="lblProCode7Name" runat="server"></asp:Label>
    <uc:UCBaseCode ID="ucProCode7" runat="server" />
    <asp:TextBox ID="txtProCode7" runat="server" />
    <table><tr><td id="isEnableYear1" runat="server"></td></tr></table>
    <asp:CheckBox ID="rd16" runat="server" Text="修改年份" />
    <table><tr><td id="isEnableYear2" runat="server"></td></tr></table>
    <asp:Label ID="lbZdy8" runat="server"></asp:Label>
    <table><tr><td id="isEnableYear3" runat="server"></td></tr></table>
    <uc:UCBaseCode ID="ucProCode8" runat="server" />
    <asp:TextBox ID="txtProCode8" runat="server" />
    <table><tr id="isEnableSeason" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="rd17" runat="server" Text="修改季节" />
    <asp:Label ID="lbZdy9" runat="server"></asp:Label>
    <uc:UCBaseCode ID="ucProCode9" runat="server" />
    <asp:TextBox ID="txtProCode9" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="批量修改" />
    <asp:Button ID="Button2" runat="server" Text="Button2" Style="display: none" />
    <asp:TextBox ID="hidItem_No" runat="server" Style="display: none" />
    <input type="button" id="btnSelectItems" value="选择商品" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidItem_No')" />
</form>
</body>
</html>
