<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="商品批量修改" Inherits="ProCode_Bas_ItemAllUpdate" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>商品批量修改</h3>
    <div>门店：<asp:TextBox ID="txtBranchList" runat="server" /></div>
    <img id="txtBranchImg" runat="server" alt="" />
    <div>商品类别：<uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" /></div>
    <div>供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" /></div>
    <div>品牌：<uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" /></div>
    <asp:PlaceHolder ID="phMoreCondition" runat="server" />
    <asp:Label ID="note" runat="server"></asp:Label>
    <asp:CheckBox ID="rd0" runat="server" Text="修改品牌" />
    <div>品牌修改为：<uc:UCBaseCode ID="txtNewBrand" runat="server" UCBaseType="TrandMark" /></div>
    <asp:CheckBox ID="rd1" runat="server" Text="修改商品状态" />
    <div>商品状态：<asp:DropDownList ID="ddlItemStatusFlag" runat="server"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="2">淘汰</asp:ListItem></asp:DropDownList></div>
    <asp:CheckBox ID="rd8" runat="server" Text="修改类别" />
    <div>类别修改为：<uc:UCBaseCode ID="txtNewCls" runat="server" UCBaseType="ItemCls" /></div>
    <asp:CheckBox ID="rd10" runat="server" Text="修改供应商" />
    <div>供应商修改为：<uc:UCBaseCode ID="txtNewSup" runat="server" UCBaseType="Supplier" /></div>
    <asp:CheckBox ID="rd12" runat="server" Text="修改进项税" />
    <div>进项税修改为：<asp:TextBox ID="txtPurchaseTax" runat="server" /></div>
    <asp:CheckBox ID="rd13" runat="server" Text="修改销项税" />
    <div>销项税修改为：<asp:TextBox ID="txtSaleTax" runat="server" /></div>
    <asp:CheckBox ID="rd2" runat="server" Text="修改分店变价" />
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <div>分店变价：<asp:RadioButton ID="rdoBranchPriceInputY" runat="server" GroupName="rdoBranchPriceInput" Text="是" />
    <asp:RadioButton ID="rdoBranchPriceInputN" runat="server" GroupName="rdoBranchPriceInput" Text="否" /></div>
    <asp:CheckBox ID="rd3" runat="server" Text="修改前台议价" />
    <asp:Panel ID="Panel2" runat="server"></asp:Panel>
    <div>前台议价：<asp:RadioButton ID="rdoChangePriceInputY" runat="server" GroupName="rdoChangePriceInput" Text="是" />
    <asp:RadioButton ID="rdoChangePriceInputN" runat="server" GroupName="rdoChangePriceInput" Text="否" /></div>
    <asp:CheckBox ID="rd4" runat="server" Text="修改前台打折" />
    <asp:Panel ID="Panel3" runat="server"></asp:Panel>
    <div>前台打折：<asp:RadioButton ID="rdoCPriceInputY" runat="server" GroupName="rdoCPriceInput" Text="是" />
    <asp:RadioButton ID="rdoCPriceInputN" runat="server" GroupName="rdoCPriceInput" Text="否" /></div>
    <asp:CheckBox ID="rd5" runat="server" Text="修改前台赠送" />
    <asp:Panel ID="Panel4" runat="server"></asp:Panel>
    <div>前台赠送：<asp:RadioButton ID="rdoPresentItemInputY" runat="server" GroupName="rdoPresentItemInput" Text="是" />
    <asp:RadioButton ID="rdoPresentItemInputN" runat="server" GroupName="rdoPresentItemInput" Text="否" /></div>
    <asp:CheckBox ID="rd6" runat="server" Text="修改前台积分" />
    <asp:Panel ID="Panel5" runat="server"></asp:Panel>
    <div>前台积分：<asp:RadioButton ID="rdoPointInputY" runat="server" GroupName="rdoPointInput" Text="是" />
    <asp:RadioButton ID="rdoPointInputN" runat="server" GroupName="rdoPointInput" Text="否" /></div>
    <asp:CheckBox ID="rd7" runat="server" Text="修改管理库存" />
    <asp:Panel ID="Panel6" runat="server"></asp:Panel>
    <div>管理库存：<asp:RadioButton ID="rdoStockInputY" runat="server" GroupName="rdoStockInput" Text="是" />
    <asp:RadioButton ID="rdoStockInputN" runat="server" GroupName="rdoStockInput" Text="否" /></div>
    <asp:CheckBox ID="chkPromotion" runat="server" Text="参与促销" />
    <asp:Panel ID="Panel8" runat="server"></asp:Panel>
    <div>参与促销：<asp:RadioButton ID="rdoPromotionY" runat="server" GroupName="rdoPromotion" Text="是" />
    <asp:RadioButton ID="rdoPromotionN" runat="server" GroupName="rdoPromotion" Text="否" /></div>
    <asp:CheckBox ID="rd17" runat="server" Text="修改进货规格" />
    <div>进货规格修改为：<asp:TextBox ID="txtPurchaseSpec" runat="server" /></div>
    <asp:CheckBox ID="rdChangePrice" runat="server" Text="商品改价" />
    <div>商品改价：<asp:DropDownList ID="ddlPrice" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList></div>
    <div>修改为：<asp:DropDownList ID="ddlPriceMulVal" runat="server"><asp:ListItem Value="price">进价</asp:ListItem><asp:ListItem Value="sale_price">零售价</asp:ListItem><asp:ListItem Value="vip_price">会员价</asp:ListItem><asp:ListItem Value="vip_price2">会员价2</asp:ListItem><asp:ListItem Value="vip_price3">会员价3</asp:ListItem><asp:ListItem Value="vip_price4">会员价4</asp:ListItem><asp:ListItem Value="vip_price5">会员价5</asp:ListItem><asp:ListItem Value="base_price">批发价</asp:ListItem><asp:ListItem Value="base_price1">批发价1</asp:ListItem><asp:ListItem Value="base_price2">批发价2</asp:ListItem><asp:ListItem Value="base_price3">批发价3</asp:ListItem><asp:ListItem Value="base_price4">批发价4</asp:ListItem><asp:ListItem Value="base_price5">批发价5</asp:ListItem><asp:ListItem Value="base_price6">批发价6</asp:ListItem><asp:ListItem Value="base_price7">批发价7</asp:ListItem><asp:ListItem Value="base_price8">批发价8</asp:ListItem><asp:ListItem Value="scheme_price">方案价</asp:ListItem><asp:ListItem Value="sale_min_price">最低售价</asp:ListItem></asp:DropDownList></div>
    <div>乘以：<asp:TextBox ID="txtDiscount" runat="server" /></div>
    <asp:CheckBox ID="rdRateType" runat="server" Text="提成类型" />
    <div>提成方式：<asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList></div>
    <div>提成数值：<asp:TextBox ID="txtRate" runat="server" /></div>
    <asp:CheckBox ID="rdRateChangeCls" runat="server" Text="同步修改类别提成" />
    <asp:CheckBox ID="rdRateChangeBrand" runat="server" Text="同步修改品牌提成" />
    <div>改价取整：<asp:DropDownList ID="ddlSSWR" runat="server"><asp:ListItem Value="0">保留到元</asp:ListItem><asp:ListItem Value="1">保留到角</asp:ListItem><asp:ListItem Value="2">保留到分</asp:ListItem></asp:DropDownList></div>
    <asp:CheckBox ID="rd9" runat="server" Text="到期预警提醒" />
    <div>一级：<asp:TextBox ID="txtFirst_remind" runat="server" /></div>
    <div>二级：<asp:TextBox ID="txtSecond_remind" runat="server" /></div>
    <div>三级：<asp:TextBox ID="txtThird_remind" runat="server" /></div>
    <asp:CheckBox ID="rd11" runat="server" Text="修改联营扣率" />
    <div>联营扣率修改为：<asp:TextBox ID="txtSupcustRate" runat="server" /></div>
    <asp:CheckBox ID="rd14" runat="server" Text="修改日清商品" />
    <asp:Panel ID="Panel7" runat="server"></asp:Panel>
    <div>日清商品：<asp:RadioButton ID="rdoDayClearY" runat="server" GroupName="rdoDayClear" Text="是" />
    <asp:RadioButton ID="rdoDayClearN" runat="server" GroupName="rdoDayClear" Text="否" /></div>
    <asp:CheckBox ID="rd16" runat="server" Text="修改代销扣率" />
    <div>代销扣率修改为：<asp:TextBox ID="txtSupCombRate" runat="server" /></div>
    <asp:CheckBox ID="rd15" runat="server" Text="修改计价方式" />
    <div>计价方式修改为：<asp:DropDownList ID="ddlMeasureFlag" runat="server"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">称重</asp:ListItem></asp:DropDownList></div>
    <table><tr><td id="isEnableYear1" runat="server"></td></tr></table>
    <asp:CheckBox ID="rd18" runat="server" Text="修改年份" />
    <asp:Label ID="lbZdy8" runat="server"></asp:Label>
    <table><tr><td id="isEnableYear2" runat="server"></td></tr></table>
    <div>年份修改为：<uc:UCBaseCode ID="ucProCode8" runat="server" /></div>
    <div>年份修改为：<asp:TextBox ID="txtProCode8" runat="server" /></div>
    <table><tr><td id="isEnableSeason1" runat="server"></td></tr></table>
    <asp:CheckBox ID="rd19" runat="server" Text="修改季节" />
    <asp:Label ID="lbZdy9" runat="server"></asp:Label>
    <table><tr><td id="isEnableSeason2" runat="server"></td></tr></table>
    <div>季节修改为：<uc:UCBaseCode ID="ucProCode9" runat="server" /></div>
    <div>季节修改为：<asp:TextBox ID="txtProCode9" runat="server" /></div>
    <asp:PlaceHolder ID="phMoreUpdate" runat="server" />
    <asp:Label ID="lblWarn" runat="server"></asp:Label>
    <asp:Label ID="lblSafeLenNum" runat="server"></asp:Label>
    <div>特殊密码：<asp:TextBox ID="txtPwd" runat="server" /></div>
    <asp:Button ID="BtnOk" runat="server" OnClick="BtnOk_Click" Text="确定" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="取消" />
    <asp:Label ID="lblShow" runat="server"></asp:Label>
    <tc3:GridViewEx ID="gvItem" runat="server" AutoGenerateColumns="false" OnBind="gvItem_Bind"><Columns>
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="item_clsno" DataField="item_clsno" HeaderText="类别" />
        <tc3:BoundFieldEx ColName="item_brand" DataField="item_brand" HeaderText="品牌" />
        <tc3:BoundFieldEx ColName="main_supcust" DataField="main_supcust" HeaderText="主供应商" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="进价" />
        <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        <tc3:BoundFieldEx ColName="vip_price" DataField="vip_price" HeaderText="会员价" />
        <tc3:BoundFieldEx ColName="base_price" DataField="base_price" HeaderText="批发价" />
        <tc3:BoundFieldEx ColName="sale_flag" DataField="sale_flag" HeaderText="商品状态" />
    </Columns></tc3:GridViewEx>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
