<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_DCM_DeliverySetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配送设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>配送设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>异店申请审批通过后才允许出库（前台、后台）：<asp:RadioButton ID="rdoExchangeBrachY" runat="server" GroupName="rdoExchangeBrach" Text="启用" />
    <asp:RadioButton ID="rdoExchangeBrachN" runat="server" GroupName="rdoExchangeBrach" Text="不启用" /></div>
    <div>异区申请审批通过后才允许出库（前台、后台）：<asp:RadioButton ID="rdoExchangeAreaY" runat="server" GroupName="rdoExchangeArea" Text="启用" />
    <asp:RadioButton ID="rdoExchangeAreaN" runat="server" GroupName="rdoExchangeArea" Text="不启用" /></div>
    <div>异店调拨单直调出库单只可开一次（后台）：<asp:RadioButton ID="rdoExchangeOneY" runat="server" GroupName="rdoExchangeOne" OnCheckedChanged="rdoExchangeOneY_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoExchangeOneN" runat="server" GroupName="rdoExchangeOne" OnCheckedChanged="rdoExchangeOneN_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>直调出库必须按单出库：<asp:RadioButton ID="rdoTranOutBySheetY" runat="server" GroupName="rdoTranOutBySheet" Text="启用" />
    <asp:RadioButton ID="rdoTranOutBySheetN" runat="server" GroupName="rdoTranOutBySheet" Text="不启用" /></div>
    <div>直调出库必须按原单数量出库：<asp:RadioButton ID="rdoExchange2Y" runat="server" GroupName="rdoExchange2" Text="启用" />
    <asp:RadioButton ID="rdoExchange2N" runat="server" GroupName="rdoExchange2" Text="不启用" /></div>
    <div>直调收货必须按单收货：<asp:RadioButton ID="rdoTranInBySheetY" runat="server" GroupName="rdoTranInBySheet" Text="启用" />
    <asp:RadioButton ID="rdoTranInBySheetN" runat="server" GroupName="rdoTranInBySheet" Text="不启用" /></div>
    <div>直调收货必须按直调出库数量收货：<asp:RadioButton ID="rdoExchange1Y" runat="server" GroupName="rdoExchange1" Text="启用" />
    <asp:RadioButton ID="rdoExchange1N" runat="server" GroupName="rdoExchange1" Text="不启用" /></div>
    <div>直调收货必须按直调出库价格收货：<asp:RadioButton ID="rdoDIPriceEqualDOPriceY" runat="server" GroupName="rdoDIPriceEqualDOPrice" Text="启用" />
    <asp:RadioButton ID="rdoDIPriceEqualDOPriceN" runat="server" GroupName="rdoDIPriceEqualDOPrice" Text="不启用" /></div>
    <div>总部可直接为门店完成出入库调货：<asp:RadioButton ID="rdoDcmInOutY" runat="server" GroupName="rdoDcmInOut" Text="启用" />
    <asp:RadioButton ID="rdoDcmInOutN" runat="server" GroupName="rdoDcmInOut" Text="不启用" /></div>
    <div>门店可以编辑总部为门店做的出入库单据：<asp:RadioButton ID="rdoAllowEditIMY" runat="server" GroupName="rdoAllowEditIM" Text="启用" />
    <asp:RadioButton ID="rdoAllowEditIMN" runat="server" GroupName="rdoAllowEditIM" Text="不启用" /></div>
    <table><tr id="tr_DcmFastInY" runat="server"><td></td></tr></table>
    <div>总部直接快速调货：<asp:RadioButton ID="rdoDcmFastInY" runat="server" GroupName="rdoDcmFastIn" Text="启用" />
    <asp:RadioButton ID="rdoDcmFastInN" runat="server" GroupName="rdoDcmFastIn" Text="不启用" /></div>
    <asp:CheckBox ID="chkFastInZB" runat="server" Text="调入来自总部" />
    <asp:CheckBox ID="chkFastInMD" runat="server" Text="调入来自门店" />
    <div>直调入库上限控制：<asp:RadioButton ID="rdoStockageBoundIN_Y" runat="server" GroupName="rdoStockageBoundIN_" Text="启用" />
    <asp:RadioButton ID="rdoStockageBoundIN_N" runat="server" GroupName="rdoStockageBoundIN_" Text="不启用" /></div>
    <div>控制方式：<asp:RadioButton ID="rdoStockageBoundIN_Y1" runat="server" GroupName="rdoStockageBoundIN_Y" Text="启用下限" />
    <asp:RadioButton ID="rdoStockageBoundIN_Y2" runat="server" GroupName="rdoStockageBoundIN_Y" Text="启用上限" /></div>
    <div>直调出库下限控制：<asp:RadioButton ID="rdoStockageBoundOut_Y" runat="server" GroupName="rdoStockageBoundOut_" Text="启用" />
    <asp:RadioButton ID="rdoStockageBoundOut_N" runat="server" GroupName="rdoStockageBoundOut_" Text="不启用" /></div>
    <div>控制方式：<asp:RadioButton ID="rdoStockageBoundOut_Y1" runat="server" GroupName="rdoStockageBoundOut_Y" Text="启用下限" />
    <asp:RadioButton ID="rdoStockageBoundOut_Y2" runat="server" GroupName="rdoStockageBoundOut_Y" Text="启用上限" /></div>
    <div>门店要货单只可以引用一次：<asp:RadioButton ID="rdoDySheetOneY" runat="server" GroupName="rdoDySheetOne" Text="启用" />
    <asp:RadioButton ID="rdoDySheetOneN" runat="server" GroupName="rdoDySheetOne" Text="不启用" /></div>
    <div>要货申请单明细价格不能修改：<asp:RadioButton ID="rdoChangeDySheetPriceY" runat="server" GroupName="rdoChangeDySheetPrice" Text="启用" />
    <asp:RadioButton ID="rdoChangeDySheetPriceN" runat="server" GroupName="rdoChangeDySheetPrice" Text="不启用" /></div>
    <div>要货单有效天数：<asp:TextBox ID="txtDYSheetDate" runat="server" /></div>
    <div>直调出库单价格为0时消息提示：<asp:RadioButton ID="rdoNoPriceWarmingY" runat="server" GroupName="rdoNoPriceWarming" Text="启用" />
    <asp:RadioButton ID="rdoNoPriceWarmingN" runat="server" GroupName="rdoNoPriceWarming" Text="不启用" /></div>
    <div>分店要货单、直调出库单显示库存信息：<asp:RadioButton ID="rdoMyStockDisplayY" runat="server" GroupName="rdoMyStockDisplay" Text="启用" />
    <asp:RadioButton ID="rdoMyStockDisplayN" runat="server" GroupName="rdoMyStockDisplay" Text="不启用" /></div>
    <div>分店要货单、直调出库单显示库存信息：<asp:RadioButton ID="rdoOtherStockDisplayY" runat="server" GroupName="rdoOtherStockDisplay" Text="启用" />
    <asp:RadioButton ID="rdoOtherStockDisplayN" runat="server" GroupName="rdoOtherStockDisplay" Text="不启用" /></div>
    <div>正品转试用品申请必须经过总部审核：<asp:RadioButton ID="rdoSaleToTryByHQY" runat="server" GroupName="rdoSaleToTryByHQ" Text="启用" />
    <asp:RadioButton ID="rdoSaleToTryByHQN" runat="server" GroupName="rdoSaleToTryByHQ" Text="不启用" /></div>
    <div>直调收货产生调拨差异单：<asp:RadioButton ID="rdoDIDifferenceY" runat="server" GroupName="rdoDIDifference" Text="启用" />
    <asp:RadioButton ID="rdoDIDifferenceN" runat="server" GroupName="rdoDIDifference" Text="不启用" /></div>
    <div>出库单产生验货单 (前台)：<asp:RadioButton ID="rdoDoCheckY" runat="server" GroupName="rdoDoCheck" OnCheckedChanged="rdoDoCheckY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoDoCheckN" runat="server" GroupName="rdoDoCheck" Text="否" /></div>
    <asp:CheckBox ID="cbxDOOnly" runat="server" Text="仅直调出库单" />
    <div>调拨时只显示当前区域门店：<asp:RadioButton ID="rdoDeliveryOnlyAreaBranchY" runat="server" GroupName="rdoDeliveryOnlyAreaBranch" Text="是" />
    <asp:RadioButton ID="rdoDeliveryOnlyAreaBranchN" runat="server" GroupName="rdoDeliveryOnlyAreaBranch" Text="否" /></div>
    <table><tr id="trDeliveryOnlyAreaBranchMore" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxDY" runat="server" Text="只允许为内部调拨" />
    <asp:CheckBox ID="cbxDO" runat="server" Text="只允许为门店要货" />
    <asp:CheckBox ID="cbxAP" runat="server" Text="只允许为店间申请" />
    <table><tr id="trDeliveryOnlyAreaBranchExcept" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxExcept" runat="server" Text="除上级机构调拨外，必须在同一区域" />
    <table><tr id="tr1" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxZBExcept" runat="server" Text="直营只允许与直营往来，加盟只允许与加盟往来" />
    <div>分店要货单显示可订货数量：<asp:RadioButton ID="rdoDYqtyY" runat="server" GroupName="rdoDYqty" Text="启用" />
    <asp:RadioButton ID="rdoDYqtyN" runat="server" GroupName="rdoDYqty" Text="不启用" /></div>
    <table><tr id="trNAllowStopBuyingItem" runat="server"><td></td></tr></table>
    <div>总部停购的商品，门店不允许要货：<asp:RadioButton ID="rdoNotAllowStopBuyingItemY" runat="server" GroupName="rdoNotAllowStopBuyingItem" Text="启用" />
    <asp:RadioButton ID="rdoNotAllowStopBuyingItemN" runat="server" GroupName="rdoNotAllowStopBuyingItem" Text="不启用" /></div>
    <div>允许总部为门店做店间申请单：<asp:RadioButton ID="rdoApplyByHeadY" runat="server" GroupName="rdoApplyByHead" Text="启用" />
    <asp:RadioButton ID="rdoApplyByHeadN" runat="server" GroupName="rdoApplyByHead" Text="不启用" /></div>
    <table><tr id="trExchangeBranchOnce" runat="server"><td></td></tr></table>
    <table><tr><td id="tdExchangeBranchOnce" runat="server"></td></tr></table>
    <div>店间申请单引用一次：<asp:RadioButton ID="rdoExchangeBranchOnceY" runat="server" GroupName="rdoExchangeBranchOnce" Text="是" />
    <asp:RadioButton ID="rdoExchangeBranchOnceN" runat="server" GroupName="rdoExchangeBranchOnce" Text="否" /></div>
    <div>要货单发货分店只能选择总部仓库：<asp:RadioButton ID="rdoDYOnlyHeadY" runat="server" GroupName="rdoDYOnlyHead" Text="启用" />
    <asp:RadioButton ID="rdoDYOnlyHeadN" runat="server" GroupName="rdoDYOnlyHead" Text="不启用" /></div>
    <div>直调出库单收货分店只能选择总部仓库：<asp:RadioButton ID="rdoDOOnlyHeadY" runat="server" GroupName="rdoDOOnlyHead" Text="启用" />
    <asp:RadioButton ID="rdoDOOnlyHeadN" runat="server" GroupName="rdoDOOnlyHead" Text="不启用" /></div>
    <div>要货单上限控制：<asp:RadioButton ID="rddySheetBoundIn_Y" runat="server" GroupName="rddySheetBoundIn_" Text="启用" />
    <asp:RadioButton ID="rddySheetBoundIn_N" runat="server" GroupName="rddySheetBoundIn_" Text="不启用" /></div>
    <div>控制方式：<asp:RadioButton ID="rddySheetBoundIn_Y1" runat="server" GroupName="rddySheetBoundIn_Y" Text="启用下限" />
    <asp:RadioButton ID="rddySheetBoundIn_Y2" runat="server" GroupName="rddySheetBoundIn_Y" Text="启用上限" /></div>
    <div>门店向上级机构申请的要货单是否允许选择仓库：<asp:RadioButton ID="rdoDcmBranchModeY" runat="server" GroupName="rdoDcmBranchMode" Text="允许" />
    <asp:RadioButton ID="rdoDcmBranchModeN" runat="server" GroupName="rdoDcmBranchMode" Text="不允许" />
    <asp:RadioButton ID="rdoDcmBranchModeWareHouse" runat="server" GroupName="rdoDcmBranchMode" Text="必须指定仓库" /></div>
    <div>直调出库单单价低于成本价{0}倍时提示：<asp:RadioButton ID="rdoPriceOutCostPirceY" runat="server" GroupName="rdoPriceOutCostPirce" Text="启用" />
    <asp:RadioButton ID="rdoPriceOutCostPirceN" runat="server" GroupName="rdoPriceOutCostPirce" Text="禁用" /></div>
    <div>直调出库单单价低于成本价倍数提示：<asp:TextBox ID="txtPriceOutCount" runat="server" /></div>
    <div>配送成本价为0时，不再取进价作为成本价：<asp:RadioButton ID="rdoZeroCostPriceY" runat="server" GroupName="rdoZeroCostPrice" Text="启用" />
    <asp:RadioButton ID="rdoZeroCostPriceN" runat="server" GroupName="rdoZeroCostPrice" Text="禁用" /></div>
    <div>直掉出库单引用采购收货单只可以引用一次：<asp:RadioButton ID="rdoDOUsePIOnlyOne_Y" runat="server" GroupName="rdoDOUsePIOnlyOne_" Text="启用" />
    <asp:RadioButton ID="rdoDOUsePIOnlyOne_N" runat="server" GroupName="rdoDOUsePIOnlyOne_" Text="不启用" /></div>
    <div>直掉出库单引用采购收货单同步更新状态：<asp:RadioButton ID="rdoDOUsePIUpdateStatus_Y" runat="server" GroupName="rdoDOUsePIUpdateStatus_" Text="启用" />
    <asp:RadioButton ID="rdoDOUsePIUpdateStatus_N" runat="server" GroupName="rdoDOUsePIUpdateStatus_" Text="不启用" /></div>
    <div>直调出库单库存不足时自动更改数量为最大库存量：<asp:RadioButton ID="rdoDOUseStockQty_Y" runat="server" GroupName="rdoDOUseStockQty_" Text="启用" />
    <asp:RadioButton ID="rdoDOUseStockQty_N" runat="server" GroupName="rdoDOUseStockQty_" Text="不启用" /></div>
    <table><tr id="trDOUseStockQty" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="chkZeroNoChange" runat="server" Text="库存为0或为负时，不自动变更数量" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
</form>
</body>
</html>
