<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="采购设置" Inherits="ProCode_Pur_PurchaseSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>采购设置</h3>
    <div>供应商自动生成编码：<asp:RadioButton ID="rdoSupNoY" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSupNoN" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoN_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>编码位数：<asp:TextBox ID="txtSubNo" runat="server" /></div>
    <div>顺序号步长：<asp:TextBox ID="txtSubNum" runat="server" /></div>
    <div>前缀类型：<asp:DropDownList ID="ddlPris" runat="server" OnSelectedIndexChanged="ddlPris_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">固定前缀</asp:ListItem><asp:ListItem Value="1">区域编码</asp:ListItem></asp:DropDownList></div>
    <div id="divSub1" runat="server"></div>
    <div>区域编码位数：<asp:TextBox ID="txtPreNum1" runat="server" /></div>
    <div id="divSub2" runat="server"></div>
    <div>固定前缀：<asp:TextBox ID="txtPreNum2" runat="server" /></div>
    <div>设置采购订单有效天数为：<asp:TextBox ID="txtSheetDate" runat="server" /></div>
    <div>设置付款日期默认为业务发生后天数为：<asp:TextBox ID="txtPayDate" runat="server" /></div>
    <div>按主供应商选择商品：<asp:RadioButton ID="rdoMainSupperY" runat="server" GroupName="rdoMainSupper" Text="启用" />
    <asp:RadioButton ID="rdoMainSupperN" runat="server" GroupName="rdoMainSupper" Text="不启用" /></div>
    <div>按采购订单收货：<asp:RadioButton ID="rdoSheetPurY" runat="server" GroupName="rdoSheetPur" Text="启用" />
    <asp:RadioButton ID="rdoSheetPurN" runat="server" GroupName="rdoSheetPur" Text="不启用" /></div>
    <div>采购收货单按原单数量收货：<asp:RadioButton ID="rdoPIByPOQtyY" runat="server" GroupName="rdoPIByPOQty" Text="启用" />
    <asp:RadioButton ID="rdoPIByPOQtyN" runat="server" GroupName="rdoPIByPOQty" Text="不启用" /></div>
    <div>按采购收货单退货：<asp:RadioButton ID="rdoSheetExitY" runat="server" GroupName="rdoSheetExit" Text="启用" />
    <asp:RadioButton ID="rdoSheetExitN" runat="server" GroupName="rdoSheetExit" Text="不启用" /></div>
    <div>退货时价格低于成本价时提示：<asp:RadioButton ID="rdoPrice1Y" runat="server" GroupName="rdoPrice1" Text="启用" />
    <asp:RadioButton ID="rdoPrice1N" runat="server" GroupName="rdoPrice1" Text="不启用" /></div>
    <div>进价高于成本价时提示：<asp:RadioButton ID="rdoPrice2Y" runat="server" GroupName="rdoPrice2" Text="启用" />
    <asp:RadioButton ID="rdoPrice2N" runat="server" GroupName="rdoPrice2" Text="不启用" /></div>
    <div>采购订单重复订货时提示：<asp:RadioButton ID="rdoPODuplicateY" runat="server" GroupName="rdoPODuplicate" Text="是" />
    <asp:RadioButton ID="rdoPODuplicateN" runat="server" GroupName="rdoPODuplicate" Text="否" /></div>
    <div>采购订单收货单进价高于成本价时不允许做单：<asp:RadioButton ID="rdoPurCostSaveY" runat="server" GroupName="rdoPurCostSave" Text="启用" />
    <asp:RadioButton ID="rdoPurCostSaveN" runat="server" GroupName="rdoPurCostSave" Text="不启用" /></div>
    <div>收货、退货审核后提示付款：<asp:RadioButton ID="rdoAtuoPayY" runat="server" GroupName="rdoAtuoPay" Text="启用" />
    <asp:RadioButton ID="rdoAtuoPayN" runat="server" GroupName="rdoAtuoPay" Text="不启用" /></div>
    <div>进价高于商品档案进价时提示：<asp:RadioButton ID="rdoItemPriceY" runat="server" GroupName="rdoItemPrice" Text="启用" />
    <asp:RadioButton ID="rdoItemPriceN" runat="server" GroupName="rdoItemPrice" Text="不启用" /></div>
    <div>采购订单收货单进价高于商品档案进价时不允许做单：<asp:RadioButton ID="rdoPurInpSaveY" runat="server" GroupName="rdoPurInpSave" Text="启用" />
    <asp:RadioButton ID="rdoPurInpSaveN" runat="server" GroupName="rdoPurInpSave" Text="不启用" /></div>
    <div>收货单按数量与总价自动计算单价：<asp:RadioButton ID="rdoNum1Y" runat="server" GroupName="rdoNum1" Text="启用" />
    <asp:RadioButton ID="rdoNum1N" runat="server" GroupName="rdoNum1" Text="不启用" /></div>
    <div>采购允许0进价单据入库：<asp:RadioButton ID="rdoInPrice0Y" runat="server" GroupName="rdoInPrice0" Text="启用" />
    <asp:RadioButton ID="rdoInPrice0N" runat="server" GroupName="rdoInPrice0" Text="不启用" /></div>
    <div>收货审核后更新商品档案进价：<asp:RadioButton ID="rdoPrice0Y" runat="server" GroupName="rdoPrice0" Text="启用" />
    <asp:RadioButton ID="rdoPrice0N" runat="server" GroupName="rdoPrice0" Text="不启用" /></div>
    <div>自营收货审核后更新机构价格：<asp:RadioButton ID="rdoPrice0BY" runat="server" GroupName="rdoPrice0B" Text="启用" />
    <asp:RadioButton ID="rdoPrice0BN" runat="server" GroupName="rdoPrice0B" Text="不启用" /></div>
    <div>收货审核后，自动更新商品主供应商：<asp:RadioButton ID="rdozidongSupY" runat="server" GroupName="rdozidongSup" Text="启用" />
    <asp:RadioButton ID="rdozidongSupN" runat="server" GroupName="rdozidongSup" Text="不启用" /></div>
    <div>订单收货一次：<asp:RadioButton ID="rdoInOnlyOneY" runat="server" GroupName="rdoInOnlyOne" Text="启用" />
    <asp:RadioButton ID="rdoInOnlyOneN" runat="server" GroupName="rdoInOnlyOne" Text="不启用" /></div>
    <div>按单收货实际入库数量不能大于订单数量：<asp:RadioButton ID="rdoInSheetY" runat="server" GroupName="rdoInSheet" Text="启用" />
    <asp:RadioButton ID="rdoInSheetN" runat="server" GroupName="rdoInSheet" Text="不启用" /></div>
    <div>按单退货时不能多次引用原始单据：<asp:RadioButton ID="rdoSheetReturnY" runat="server" GroupName="rdoSheetReturn" Text="启用" />
    <asp:RadioButton ID="rdoSheetReturnN" runat="server" GroupName="rdoSheetReturn" Text="不启用" /></div>
    <div>门店出入库由配送中心处理：<asp:RadioButton ID="rdoPurInOutY" runat="server" GroupName="rdoPurInOut" Text="是" />
    <asp:RadioButton ID="rdoPurInOutN" runat="server" GroupName="rdoPurInOut" Text="否" /></div>
    <div>允许修改采购订单：<asp:RadioButton ID="rdoAllowEditPMY" runat="server" GroupName="rdoAllowEditPM" Text="是" />
    <asp:RadioButton ID="rdoAllowEditPMN" runat="server" GroupName="rdoAllowEditPM" Text="否" /></div>
    <div>按分店要货量生成单据：<asp:RadioButton ID="rdoGenSheetY" runat="server" GroupName="rdoGenSheet" Text="是" />
    <asp:RadioButton ID="rdoGenSheetN" runat="server" GroupName="rdoGenSheet" Text="否" /></div>
    <div>超过订单数量不允许收货：<asp:RadioButton ID="rdoOverNotInY" runat="server" GroupName="rdoOverNotIn" Text="是" />
    <asp:RadioButton ID="rdoOverNotInN" runat="server" GroupName="rdoOverNotIn" Text="否" /></div>
    <div>采购录入税率：<asp:RadioButton ID="rdoPurTaxInputY" runat="server" GroupName="rdoPurTaxInput" Text="是" />
    <asp:RadioButton ID="rdoPurTaxInputN" runat="server" GroupName="rdoPurTaxInput" Text="否" /></div>
    <div>采购向导调整分店：<asp:RadioButton ID="rdoPurGuideChangeStockY" runat="server" GroupName="rdoPurGuideChangeStock" Text="启用" />
    <asp:RadioButton ID="rdoPurGuideChangeStockN" runat="server" GroupName="rdoPurGuideChangeStock" Text="禁用" /></div>
    <div>捆绑商品拆分应用商品促销价格：<asp:RadioButton ID="rdoCombineSplitUsePromotionY" runat="server" GroupName="rdoCombineSplitUsePromotion" Text="是" />
    <asp:RadioButton ID="rdoCombineSplitUsePromotionN" runat="server" GroupName="rdoCombineSplitUsePromotion" Text="否" /></div>
    <div>采购销量按分店统计：<asp:RadioButton ID="rdoSalesQtyByBranchY" runat="server" GroupName="rdoSalesQtyByBranch" Text="启用" />
    <asp:RadioButton ID="rdoSalesQtyByBranchN" runat="server" GroupName="rdoSalesQtyByBranch" Text="不启用" /></div>
    <div>采购收货/退货单据金额为零可生成供应商账款：<asp:RadioButton ID="rdoCreateFundsWithPurZeroY" runat="server" GroupName="rdoCreateFundsWithPurZero" Text="启用" />
    <asp:RadioButton ID="rdoCreateFundsWithPurZeroN" runat="server" GroupName="rdoCreateFundsWithPurZero" Text="不启用" /></div>
    <div>采购单据导入时以导入单据的价格为准：<asp:RadioButton ID="rdoImportInPriceY" runat="server" GroupName="rdoImportInPrice" Text="启用" />
    <asp:RadioButton ID="rdoImportInPriceN" runat="server" GroupName="rdoImportInPrice" Text="不启用" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="window.close(); return false;" />
</asp:Content>
