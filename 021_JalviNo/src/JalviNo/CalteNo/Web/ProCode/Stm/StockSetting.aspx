<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="在库设置" Inherits="ProCode_Stm_WareHouseSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>在库设置</h3>
    <div>1 盘点单/商品指定库存行数：<asp:RadioButton ID="rdoPDorZCbyHeadY" runat="server" GroupName="rdoPDorZCbyHead" Text="是" />
    <asp:RadioButton ID="rdoPDorZCbyHeadN" runat="server" GroupName="rdoPDorZCbyHead" Text="否" /></div>
    <div>2 录入商品时是否联动数量：<asp:RadioButton ID="rdoYPLinkageY" runat="server" GroupName="rdoYPLinkage" Text="是" />
    <asp:RadioButton ID="rdoYPLinkageN" runat="server" GroupName="rdoYPLinkage" Text="否" /></div>
    <div>商品出库时，库存量不足时提示：<asp:RadioButton ID="rdoStoreY" runat="server" GroupName="rdoStore" OnCheckedChanged="rdoStoreY_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoStoreN" runat="server" GroupName="rdoStore" OnCheckedChanged="rdoStoreN_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>零库存提示方式：<asp:RadioButton ID="rdoTips1" runat="server" GroupName="rdoTips" OnCheckedChanged="rdoTips1_CheckedChanged" AutoPostBack="True" Text="方式1" />
    <asp:RadioButton ID="rdoTips2" runat="server" GroupName="rdoTips" OnCheckedChanged="rdoTips2_CheckedChanged" AutoPostBack="True" Text="方式2" /></div>
    <asp:CheckBox ID="cbxTips" runat="server" Text="仅总部" />
    <div>允许分店查询其他分店库存：<asp:RadioButton ID="rdoStockQueryY" runat="server" GroupName="rdoStockQuery" Text="启用" />
    <asp:RadioButton ID="rdoStockQueryN" runat="server" GroupName="rdoStockQuery" Text="不启用" /></div>
    <div>复核单录入时细数量时，与原单数量不一致时进行提示：<asp:RadioButton ID="rdoCHCheckQtyY" runat="server" GroupName="rdoCHCheckQty" Text="启用" />
    <asp:RadioButton ID="rdoCHCheckQtyN" runat="server" GroupName="rdoCHCheckQty" Text="不启用" /></div>
    <div>成本价核算采用实时移动加权平均算法：<asp:RadioButton ID="rdoRtCostPriceY" runat="server" GroupName="rdoRtCostPrice" Text="启用" />
    <asp:RadioButton ID="rdoRtCostPriceN" runat="server" GroupName="rdoRtCostPrice" Text="不启用" /></div>
    <div>日结成本价超出进价N(或1/N)倍时取门店进价：<asp:TextBox ID="txtCostInPriceTimes" runat="server" /></div>
    <div>存货盘点单允许录入负数：<asp:RadioButton ID="rdoCRQtyY" runat="server" GroupName="rdoCRQty" Text="启用" />
    <asp:RadioButton ID="rdoCRQtyN" runat="server" GroupName="rdoCRQty" Text="不启用" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
