<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemAllUpdate" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:TextBox ID="txtBranchList" runat="server" />
    <img id="txtBranchImg" runat="server" alt="" />
    <uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <asp:PlaceHolder ID="phMoreCondition" runat="server" />
    <asp:Label ID="note" runat="server"></asp:Label>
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
    <asp:CheckBox ID="rd17" runat="server" />
    <asp:TextBox ID="txtPurchaseSpec" runat="server" />
    <asp:CheckBox ID="rdChangePrice" runat="server" />
    <asp:DropDownList ID="ddlPrice" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddlPriceMulVal" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtDiscount" runat="server" />
    <asp:CheckBox ID="rdRateType" runat="server" />
    <asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtRate" runat="server" />
    <asp:CheckBox ID="rdRateChangeCls" runat="server" />
    <asp:CheckBox ID="rdRateChangeBrand" runat="server" />
    <asp:DropDownList ID="ddlSSWR" runat="server"><asp:ListItem Value="0">保留到元</asp:ListItem><asp:ListItem Value="1">保留到角</asp:ListItem><asp:ListItem Value="2">保留到分</asp:ListItem></asp:DropDownList>
    <asp:CheckBox ID="rd9" runat="server" />
    <asp:TextBox ID="txtFirst_remind" runat="server" />
    <asp:TextBox ID="txtSecond_remind" runat="server" />
    <asp:TextBox ID="txtThird_remind" runat="server" />
    <asp:CheckBox ID="rd11" runat="server" />
    <asp:TextBox ID="txtSupcustRate" runat="server" />
    <asp:CheckBox ID="rd14" runat="server" />
    <asp:Panel ID="Panel7" runat="server"></asp:Panel>
    <asp:RadioButton ID="rdoDayClearY" runat="server" GroupName="rdoDayClear" />
    <asp:RadioButton ID="rdoDayClearN" runat="server" GroupName="rdoDayClear" />
    <asp:CheckBox ID="rd16" runat="server" />
    <asp:TextBox ID="txtSupCombRate" runat="server" />
    <asp:CheckBox ID="rd15" runat="server" />
    <asp:DropDownList ID="ddlMeasureFlag" runat="server"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">称重</asp:ListItem></asp:DropDownList>
    <table><tr><td id="isEnableYear1" runat="server"></td></tr></table>
    <asp:CheckBox ID="rd18" runat="server" />
    <asp:Label ID="lbZdy8" runat="server"></asp:Label>
    <table><tr><td id="isEnableYear2" runat="server"></td></tr></table>
    <uc:UCBaseCode ID="ucProCode8" runat="server" />
    <asp:TextBox ID="txtProCode8" runat="server" />
    <table><tr><td id="isEnableSeason1" runat="server"></td></tr></table>
    <asp:CheckBox ID="rd19" runat="server" />
    <asp:Label ID="lbZdy9" runat="server"></asp:Label>
    <table><tr><td id="isEnableSeason2" runat="server"></td></tr></table>
    <uc:UCBaseCode ID="ucProCode9" runat="server" />
    <asp:TextBox ID="txtProCode9" runat="server" />
    <asp:PlaceHolder ID="phMoreUpdate" runat="server" />
    <asp:Label ID="lblWarn" runat="server"></asp:Label>
    <asp:Label ID="lblSafeLenNum" runat="server"></asp:Label>
    <asp:TextBox ID="txtPwd" runat="server" />
    <asp:Button ID="BtnOk" runat="server" OnClick="BtnOk_Click" Text="BtnOk" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="btnCancel" />
    <asp:Label ID="lblShow" runat="server"></asp:Label>
    <tc3:GridViewEx ID="gvItem" runat="server" OnBind="gvItem_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
