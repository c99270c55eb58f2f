<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemAllUpdateOther" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCBaseCode ID="txtBranchNO" runat="server" />
    <table><tr id="trBrand" runat="server"><td></td></tr></table>
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <table><tr id="trCls" runat="server"><td></td></tr></table>
    <uc:UCBaseCode ID="txtCls" runat="server" UCBaseType="ItemCls" />
    <asp:CheckBox ID="rd0" runat="server" />
    <uc:UCBaseCode ID="txtNewBrand" runat="server" UCBaseType="TrandMark" />
    <asp:CheckBox ID="rd1" runat="server" />
    <asp:DropDownList ID="ddlItemStatusFlag" runat="server" />
    <asp:CheckBox ID="rd8" runat="server" />
    <uc:UCBaseCode ID="txtNewCls" runat="server" UCBaseType="ItemCls" />
    <asp:CheckBox ID="rd10" runat="server" />
    <uc:UCBaseCode ID="txtNewSup" runat="server" UCBaseType="Supplier" />
    <asp:CheckBox ID="rd12" runat="server" />
    <asp:TextBox ID="txtPurchaseTax" runat="server" />
    <asp:CheckBox ID="rd13" runat="server" />
    <asp:TextBox ID="txtSaleTax" runat="server" />
    <asp:CheckBox ID="rd2" runat="server" />
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoBranchPriceInputY" runat="server" GroupName="rdoBranchPriceInput" />
    <asp:RadioButton ID="rdoBranchPriceInputN" runat="server" GroupName="rdoBranchPriceInput" />
    <asp:CheckBox ID="rd3" runat="server" />
    <asp:Panel ID="Panel2" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoChangePriceInputY" runat="server" GroupName="rdoChangePriceInput" />
    <asp:RadioButton ID="rdoChangePriceInputN" runat="server" GroupName="rdoChangePriceInput" />
    <asp:CheckBox ID="rd4" runat="server" />
    <asp:Panel ID="Panel3" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoCPriceInputY" runat="server" GroupName="rdoCPriceInput" />
    <asp:RadioButton ID="rdoCPriceInputN" runat="server" GroupName="rdoCPriceInput" />
    <asp:CheckBox ID="rd5" runat="server" />
    <asp:Panel ID="Panel4" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoPresentItemInputY" runat="server" GroupName="rdoPresentItemInput" />
    <asp:RadioButton ID="rdoPresentItemInputN" runat="server" GroupName="rdoPresentItemInput" />
    <asp:CheckBox ID="rd6" runat="server" />
    <asp:Panel ID="Panel5" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoPointInputY" runat="server" GroupName="rdoPointInput" />
    <asp:RadioButton ID="rdoPointInputN" runat="server" GroupName="rdoPointInput" />
    <asp:CheckBox ID="rd7" runat="server" />
    <asp:Panel ID="Panel6" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoStockInputY" runat="server" GroupName="rdoStockInput" />
    <asp:RadioButton ID="rdoStockInputN" runat="server" GroupName="rdoStockInput" />
    <asp:CheckBox ID="chkPromotion" runat="server" />
    <asp:Panel ID="Panel8" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoPromotionY" runat="server" GroupName="rdoPromotion" />
    <asp:RadioButton ID="rdoPromotionN" runat="server" GroupName="rdoPromotion" />
    <asp:CheckBox ID="rdHYYYTC" runat="server" />
    <asp:Panel ID="Panel7" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoHYYYTCY" runat="server" GroupName="rdoHYYYTC" />
    <asp:RadioButton ID="rdoHYYYTCN" runat="server" GroupName="rdoHYYYTC" />
    <asp:CheckBox ID="chkIsFocus" runat="server" />
    <asp:Panel ID="Panel9" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoIsFocusY" runat="server" GroupName="rdoIsFocus" />
    <asp:RadioButton ID="rdoIsFocusN" runat="server" GroupName="rdoIsFocus" />
    <asp:CheckBox ID="rdChangePrice" runat="server" />
    <asp:DropDownList ID="ddlPrice" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddlPriceMulVal" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtDiscount" runat="server" />
    <asp:DropDownList ID="ddlPricePoint" runat="server" />
    <table><tr id="trVipAccNum" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="chkVipAccNum" runat="server" />
    <asp:DropDownList ID="ddlVipAccNumPrice" runat="server" />
    <asp:TextBox ID="txtVipAccNumRate" runat="server" />
    <asp:DropDownList ID="ddlVipAccNumPricePoint" runat="server" />
    <asp:CheckBox ID="rd9" runat="server" />
    <asp:TextBox ID="txtFirst_remind" runat="server" />
    <asp:TextBox ID="txtSecond_remind" runat="server" />
    <asp:TextBox ID="txtThird_remind" runat="server" />
    <asp:CheckBox ID="rdRateType" runat="server" />
    <asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtRate" runat="server" />
    <asp:CheckBox ID="rd14" runat="server" />
    <asp:TextBox ID="txtSupCombRate" runat="server" />
    <asp:CheckBox ID="rd11" runat="server" />
    <asp:TextBox ID="txtSupcustRate" runat="server" />
    <asp:CheckBox ID="rd15" runat="server" />
    <asp:TextBox ID="txtPurchaseSpec" runat="server" />
    <asp:CheckBox ID="chkJJ" runat="server" />
    <asp:DropDownList ID="ddlMeasureFlag" runat="server"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">称重</asp:ListItem></asp:DropDownList>
    <asp:PlaceHolder ID="phMoreUpdate" runat="server" />
    <table><tr id="trProCode7" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="chkProCode7" runat="server" />
    <asp:Label ID="lblProCode7Name" runat="server"></asp:Label>
    <uc:UCBaseCode ID="ucProCode7" runat="server" />
    <asp:TextBox ID="txtProCode7" runat="server" />
    <table><tr><td id="isEnableYear1" runat="server"></td></tr></table>
    <asp:CheckBox ID="rd16" runat="server" />
    <table><tr><td id="isEnableYear2" runat="server"></td></tr></table>
    <asp:Label ID="lbZdy8" runat="server"></asp:Label>
    <table><tr><td id="isEnableYear3" runat="server"></td></tr></table>
    <uc:UCBaseCode ID="ucProCode8" runat="server" />
    <asp:TextBox ID="txtProCode8" runat="server" />
    <table><tr id="isEnableSeason" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="rd17" runat="server" />
    <asp:Label ID="lbZdy9" runat="server"></asp:Label>
    <uc:UCBaseCode ID="ucProCode9" runat="server" />
    <asp:TextBox ID="txtProCode9" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:TextBox ID="hidItem_No" runat="server" />
    <input type="button" id="btnSelectItems" value="选择商品" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidItem_No')" />
</form>
</body>
</html>
