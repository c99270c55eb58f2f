<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="零售设置" Inherits="ProCode_Rtm_SaleSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>零售设置</h3>
    <div>优惠过的商品允许单笔折扣/议价：<asp:RadioButton ID="rdoSpePriceSingleY" runat="server" GroupName="rdoSpePriceSingle" Text="是" />
    <asp:RadioButton ID="rdoSpePriceSingleN" runat="server" GroupName="rdoSpePriceSingle" Text="否" /></div>
    <div>优惠过的商品允许整笔折扣/议价：<asp:RadioButton ID="rdoSpePriceAllY" runat="server" GroupName="rdoSpePriceAll" Text="是" />
    <asp:RadioButton ID="rdoSpePriceAllN" runat="server" GroupName="rdoSpePriceAll" Text="否" /></div>
    <div>单笔议价不可低于最低折扣：<asp:RadioButton ID="rdoSingleSpePriceY" runat="server" GroupName="rdoSingleSpePrice" Text="是" />
    <asp:RadioButton ID="rdoSingleSpePriceN" runat="server" GroupName="rdoSingleSpePrice" Text="否" /></div>
    <div>禁止议价的商品可整笔议价：<asp:RadioButton ID="rdoPriceNewAllY" runat="server" GroupName="rdoPriceNewAll" Text="是" />
    <asp:RadioButton ID="rdoPriceNewAllN" runat="server" GroupName="rdoPriceNewAll" Text="否" /></div>
    <div>禁止折扣的商品可整笔折扣：<asp:RadioButton ID="rdoDisNewAllY" runat="server" GroupName="rdoDisNewAll" Text="是" />
    <asp:RadioButton ID="rdoDisNewAllN" runat="server" GroupName="rdoDisNewAll" Text="否" /></div>
    <div>整单议价后价格是否允许低于最低售价：<asp:RadioButton ID="rdoAllPrcAlowMinY" runat="server" GroupName="rdoAllPrcAlowMin" Text="是" />
    <asp:RadioButton ID="rdoAllPrcAlowMinN" runat="server" GroupName="rdoAllPrcAlowMin" Text="否" /></div>
    <div>整笔折扣后价格是否允许低于最低售价：<asp:RadioButton ID="rdoAllDiscountMinY" runat="server" GroupName="rdoAllDiscountMin" Text="是" />
    <asp:RadioButton ID="rdoAllDiscountMinN" runat="server" GroupName="rdoAllDiscountMin" Text="否" /></div>
    <div>禁止折扣的商品可按会员折扣：<asp:RadioButton ID="rdoVipDctItemY" runat="server" GroupName="rdoVipDctItem" Text="是" />
    <asp:RadioButton ID="rdoVipDctItemN" runat="server" GroupName="rdoVipDctItem" Text="否" /></div>
    <table><tr id="tr2" runat="server"><td></td></tr></table>
    <div>禁止折扣的商品可按促销方案折扣：<asp:RadioButton ID="rdoDiscountByCuXiao_Y" runat="server" GroupName="rdoDiscountByCuXiao_" Text="是" />
    <asp:RadioButton ID="rdoDiscountByCuXiao_N" runat="server" GroupName="rdoDiscountByCuXiao_" Text="否" /></div>
    <div>单笔议价/折扣可按金额折让：<asp:RadioButton ID="rdoSingleAmtReduceY" runat="server" GroupName="rdoSingleAmtReduce" Text="是" />
    <asp:RadioButton ID="rdoSingleAmtReduceN" runat="server" GroupName="rdoSingleAmtReduce" Text="否" /></div>
    <div>整笔议价/折扣可按金额折让：<asp:RadioButton ID="rdoAllAmtReduceY" runat="server" GroupName="rdoAllAmtReduce" Text="是" />
    <asp:RadioButton ID="rdoAllAmtReduceN" runat="server" GroupName="rdoAllAmtReduce" Text="否" /></div>
    <div>手工打折是在原价基础上打折：<asp:RadioButton ID="rdoDisOnSourcePrcY" runat="server" GroupName="rdoDisOnSourcePrc" Text="是" />
    <asp:RadioButton ID="rdoDisOnSourcePrcN" runat="server" GroupName="rdoDisOnSourcePrc" Text="否" /></div>
    <div>买满促销的买满金额按原价计算：<asp:RadioButton ID="rdoFullAmtOnSourceY" runat="server" GroupName="rdoFullAmtOnSource" Text="是" />
    <asp:RadioButton ID="rdoFullAmtOnSourceN" runat="server" GroupName="rdoFullAmtOnSource" Text="否" /></div>
    <div>优惠过的商品参与买满促销：<asp:RadioButton ID="rdoSpePriceJoinFullY" runat="server" GroupName="rdoSpePriceJoinFull" Text="是" />
    <asp:RadioButton ID="rdoSpePriceJoinFullN" runat="server" GroupName="rdoSpePriceJoinFull" Text="否" /></div>
    <div>件数折按照N数N折计算(阶梯折)：<asp:RadioButton ID="rdoSaleJszY" runat="server" GroupName="rdoSaleJsz" Text="是" />
    <asp:RadioButton ID="rdoSaleJszN" runat="server" GroupName="rdoSaleJsz" Text="否" /></div>
    <div>促销优惠过的商品可参与条件组合促销：<asp:RadioButton ID="radYCTJY" runat="server" GroupName="radYCTJ" Text="是" />
    <asp:RadioButton ID="radYCTJN" runat="server" GroupName="radYCTJ" Text="否" /></div>
    <div>前台促销方案允许多选(优惠叠加)：<asp:RadioButton ID="radSelectMoreCXY" runat="server" GroupName="radSelectMoreCX" Text="是" />
    <asp:RadioButton ID="radSelectMoreCXN" runat="server" GroupName="radSelectMoreCX" Text="否" /></div>
    <div>偶数特价促销中的奇数部分按照原售价进行销售：<asp:RadioButton ID="radPromotionOddOnSaleOn" runat="server" GroupName="radPromotionOddOnSale" Text="是" />
    <asp:RadioButton ID="radPromotionOddOnSaleOff" runat="server" GroupName="radPromotionOddOnSale" Text="否" /></div>
    <div>本次消费赠送礼券立即生效：<asp:RadioButton ID="radSendGWQeffectY" runat="server" GroupName="radSendGWQeffect" Text="是" />
    <asp:RadioButton ID="radSendGWQeffectN" runat="server" GroupName="radSendGWQeffect" Text="否" /></div>
    <div>PLUS会员输入商品检测PLUS限额：<asp:RadioButton ID="rdoCheckPlusLimitY" runat="server" GroupName="rdoCheckPlusLimit" Text="是" />
    <asp:RadioButton ID="rdoCheckPlusLimitN" runat="server" GroupName="rdoCheckPlusLimit" Text="否" /></div>
    <div>前台13位金额码可享受【直接特价】：<asp:RadioButton ID="rdoPosCalQtyY" runat="server" GroupName="rdoPosCalQty" Text="是" />
    <asp:RadioButton ID="rdoPosCalQtyN" runat="server" GroupName="rdoPosCalQty" Text="否" /></div>
    <div>销售单据整单不享受积分：<asp:RadioButton ID="radPosSaleNoAccY" runat="server" GroupName="radPosSaleNoAcc" Text="是" />
    <asp:RadioButton ID="radPosSaleNoAccN" runat="server" GroupName="radPosSaleNoAcc" Text="否" /></div>
    <div>销售单据积分付款后整单不享受积分：<asp:RadioButton ID="radVipAccPayFlagY" runat="server" GroupName="radVipAccPayFlag" Text="是" />
    <asp:RadioButton ID="radVipAccPayFlagN" runat="server" GroupName="radVipAccPayFlag" Text="否" /></div>
    <div>销售单据礼券付款后整单不享受积分：<asp:RadioButton ID="radCertAccPayFlagY" runat="server" GroupName="radCertAccPayFlag" Text="是" />
    <asp:RadioButton ID="radCertAccPayFlagN" runat="server" GroupName="radCertAccPayFlag" Text="否" /></div>
    <div>促销方案不积分时整单不享受积分：<asp:RadioButton ID="radPromotionNoAccY" runat="server" GroupName="radPromotionNoAcc" Text="是" />
    <asp:RadioButton ID="radPromotionNoAccN" runat="server" GroupName="radPromotionNoAcc" Text="否" /></div>
    <div>按单退货时，如含积分付款则默认退回积分：<asp:RadioButton ID="rdoScorePayRetY" runat="server" GroupName="rdoScorePayRet" Text="是" />
    <asp:RadioButton ID="rdoScorePayRetN" runat="server" GroupName="rdoScorePayRet" Text="否" /></div>
    <div>前台会员冲减积分禁止键盘输入会员号：<asp:RadioButton ID="rdoCjAccKeyY" runat="server" GroupName="rdoCjAccKey" Text="是" />
    <asp:RadioButton ID="rdoCjAccKeyN" runat="server" GroupName="rdoCjAccKey" Text="否" /></div>
    <div>前台专项储值付款后整单不享受积分：<asp:RadioButton ID="rdoAccSpecSavY" runat="server" GroupName="rdoAccSpecSav" Text="是" />
    <asp:RadioButton ID="rdoAccSpecSavN" runat="server" GroupName="rdoAccSpecSav" Text="否" /></div>
    <div>前台积分订单支付整单不享受积分：<asp:RadioButton ID="rdoAcoPayY" runat="server" GroupName="rdoAcoPay" Text="是" />
    <asp:RadioButton ID="rdoAcoPayN" runat="server" GroupName="rdoAcoPay" Text="否" /></div>
    <div>允许总部建立POS机：<asp:RadioButton ID="rdoHQPosY" runat="server" GroupName="rdoHQPos" Text="是" />
    <asp:RadioButton ID="rdoHQPosN" runat="server" GroupName="rdoHQPos" Text="否" /></div>
    <div>金额尾数处理方式：<asp:DropDownList ID="ddlMoneyType" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1.0">1.0</asp:ListItem><asp:ListItem Value="0.1">0.1</asp:ListItem><asp:ListItem Value="0.5">0.5</asp:ListItem><asp:ListItem Value="0.05">0.05</asp:ListItem><asp:ListItem Value="0.9">0.9</asp:ListItem></asp:DropDownList></div>
    <div>销售零(负)库存商品时提示：<asp:RadioButton ID="rdoStoteTipY" runat="server" GroupName="rdoStoteTip" Text="是" />
    <asp:RadioButton ID="rdoStoteTipN" runat="server" GroupName="rdoStoteTip" Text="否" /></div>
    <div>销售零(负)库存商品：<asp:RadioButton ID="rdoStoteSaleY" runat="server" GroupName="rdoStoteSale" OnCheckedChanged="rdoStoteSale_Y_CheckedChanged" AutoPostBack="True" Text="否" />
    <asp:RadioButton ID="rdoStoteSaleN" runat="server" GroupName="rdoStoteSale" OnCheckedChanged="rdoStoteSale_N_CheckedChanged" AutoPostBack="True" Text="是" /></div>
    <asp:CheckBox ID="cbStandardItems" runat="server" Text="标准商品销售零(负)库存商品" />
    <asp:CheckBox ID="cbBatchItems" runat="server" Text="批次品销售零(负)库存商品" />
    <div>前台是否允许销售单价为零的商品：<asp:RadioButton ID="rdoPriceZeroY" runat="server" GroupName="rdoPriceZero" Text="是" />
    <asp:RadioButton ID="rdoPriceZeroN" runat="server" GroupName="rdoPriceZero" Text="否" /></div>
    <div>单笔议价/折扣后单价低于进价提示：<asp:RadioButton ID="rdoRetPrcAlertY" runat="server" GroupName="rdoRetPrcAlert" Text="是" />
    <asp:RadioButton ID="rdoRetPrcAlertN" runat="server" GroupName="rdoRetPrcAlert" Text="否" /></div>
    <div>每单必须输入营业员：<asp:RadioButton ID="rdoSaleManInputY" runat="server" GroupName="rdoSaleManInput" Text="是" />
    <asp:RadioButton ID="rdoSaleManInputN" runat="server" GroupName="rdoSaleManInput" Text="否" /></div>
    <div>项目储值消费每单必须输入营业员：<asp:RadioButton ID="rdoTendSaleManInputY" runat="server" GroupName="rdoTendSaleManInput" Text="是" />
    <asp:RadioButton ID="rdoTendSaleManInputN" runat="server" GroupName="rdoTendSaleManInput" Text="否" /></div>
    <div>微订单营业员取商品推广所属营销员：<asp:RadioButton ID="rdoWOrderPromoteSaleIdY" runat="server" GroupName="rdoWOrderPromoteSaleId" Text="是" />
    <asp:RadioButton ID="rdoWOrderPromoteSaleIdN" runat="server" GroupName="rdoWOrderPromoteSaleId" Text="否" /></div>
    <div>微订单营业员取会员档案营业员：<asp:RadioButton ID="rdoWOrderSaleManInputY" runat="server" GroupName="rdoWOrderSaleManInput" Text="是" />
    <asp:RadioButton ID="rdoWOrderSaleManInputN" runat="server" GroupName="rdoWOrderSaleManInput" Text="否" /></div>
    <div>微订单不允许跨店核销：<asp:RadioButton ID="rdoWXNotAllBranchY" runat="server" GroupName="rdoWXNotAllBranch" Text="是" />
    <asp:RadioButton ID="rdoWXNotAllBranchN" runat="server" GroupName="rdoWXNotAllBranch" Text="否" /></div>
    <div>线上积分订单不允许跨店核销：<asp:RadioButton ID="rdoOnlineOrderBranchY" runat="server" GroupName="rdoOnlineOrderBranch" Text="是" />
    <asp:RadioButton ID="rdoOnlineOrderBranchN" runat="server" GroupName="rdoOnlineOrderBranch" Text="否" /></div>
    <div>快速录单：<asp:RadioButton ID="rdoQuickSheetY" runat="server" GroupName="rdoQuickSheet" Text="是" />
    <asp:RadioButton ID="rdoQuickSheetN" runat="server" GroupName="rdoQuickSheet" Text="否" /></div>
    <div>前台销售支持一单多营业员：<asp:RadioButton ID="rdoMoreSaleManY" runat="server" GroupName="rdoMoreSaleMan" Text="是" />
    <asp:RadioButton ID="rdoMoreSaleManN" runat="server" GroupName="rdoMoreSaleMan" Text="否" /></div>
    <div>按单退货时，弹出选择商品窗口：<asp:RadioButton ID="rdoExitSheetY" runat="server" GroupName="rdoExitSheet" Text="是" />
    <asp:RadioButton ID="rdoExitSheetN" runat="server" GroupName="rdoExitSheet" Text="否" /></div>
    <div>按单退货时，一单允许多次退货：<asp:RadioButton ID="rdoAllExitY" runat="server" GroupName="rdoAllExit" Text="是" />
    <asp:RadioButton ID="rdoAllExitN" runat="server" GroupName="rdoAllExit" Text="否" /></div>
    <div>按单退货时，只能退该单商品：<asp:RadioButton ID="rdoExitOnlyY" runat="server" GroupName="rdoExitOnly" Text="是" />
    <asp:RadioButton ID="rdoExitOnlyN" runat="server" GroupName="rdoExitOnly" Text="否" /></div>
    <div>按单退货时，若原单营业员禁用取当前营业员：<asp:RadioButton ID="rdoSaleManStopY" runat="server" GroupName="rdoSaleManStop" Text="是" />
    <asp:RadioButton ID="rdoSaleManStopN" runat="server" GroupName="rdoSaleManStop" Text="否" /></div>
    <div>淘汰商品允许退货：<asp:RadioButton ID="rdoReturnWashY" runat="server" GroupName="rdoReturnWash" Text="是" />
    <asp:RadioButton ID="rdoReturnWashN" runat="server" GroupName="rdoReturnWash" Text="否" /></div>
    <div>允许跨门店退货：<asp:RadioButton ID="rdoBackitemCrossY" runat="server" GroupName="rdoBackitemCross" Text="是" />
    <asp:RadioButton ID="rdoBackitemCrossN" runat="server" GroupName="rdoBackitemCross" Text="否" /></div>
    <div>前台收银对账记录对账记录：<asp:RadioButton ID="rdorRecAcctimeY" runat="server" GroupName="rdorRecAcctime" OnCheckedChanged="RecAcctime_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdorRecAcctimeN" runat="server" GroupName="rdorRecAcctime" OnCheckedChanged="RecAcctime_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>前台对账后打印：<asp:RadioButton ID="rdoDZPrintY" runat="server" GroupName="rdoDZPrint" Text="是" />
    <asp:RadioButton ID="rdoDZPrintN" runat="server" GroupName="rdoDZPrint" Text="否" /></div>
    <div>前台收银对账允许修改对账时间：<asp:RadioButton ID="rdoAccontTimeY" runat="server" GroupName="rdoAccontTime" Text="是" />
    <asp:RadioButton ID="rdoAccontTimeN" runat="server" GroupName="rdoAccontTime" Text="否" /></div>
    <div>收银员查看前台收银对账金额：<asp:RadioButton ID="rdoPOSCashierBillY" runat="server" GroupName="rdoPOSCashierBill" Text="是" />
    <asp:RadioButton ID="rdoPOSCashierBillN" runat="server" GroupName="rdoPOSCashierBill" Text="否" /></div>
    <asp:CheckBox ID="cbCashierBillRMB" runat="server" Text="RMB" />
    <div>按‘人民币’键付全款：<asp:RadioButton ID="rdoRmbPayAllY" runat="server" GroupName="rdoRmbPayAll" Text="是" />
    <asp:RadioButton ID="rdoRmbPayAllN" runat="server" GroupName="rdoRmbPayAll" Text="否" /></div>
    <div>按'结算键'恢复销售状态：<asp:RadioButton ID="rdoTotRollBackY" runat="server" GroupName="rdoTotRollBack" Text="是" />
    <asp:RadioButton ID="rdoTotRollBackN" runat="server" GroupName="rdoTotRollBack" Text="否" /></div>
    <div>每单必须使用会员卡：<asp:RadioButton ID="rdoVipNoInputY" runat="server" GroupName="rdoVipNoInput" Text="是" />
    <asp:RadioButton ID="rdoVipNoInputN" runat="server" GroupName="rdoVipNoInput" Text="否" /></div>
    <div>每单必须使用会员卡：<asp:RadioButton ID="rdoSaleVipNoInputY" runat="server" GroupName="rdoSaleVipNoInput" OnCheckedChanged="SaleVipNoInput_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSaleVipNoInputN" runat="server" GroupName="rdoSaleVipNoInput" OnCheckedChanged="SaleVipNoInput_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <asp:CheckBox ID="ckbSaleVipAutoJalviNo" runat="server" OnCheckedChanged="SaleVipAutoJalviNo_CheckedChanged" AutoPostBack="True" Text="自动获取会员号" />
    <asp:CheckBox ID="ckbSaleVipAutoKZ" runat="server" OnCheckedChanged="SaleVipAutoKZ_CheckedChanged" AutoPostBack="True" Text="自动获取客至会员" />
    <div>禁止键盘输入会员号：<asp:RadioButton ID="rdoVipNoY" runat="server" GroupName="rdoVipNo" Text="否" />
    <asp:RadioButton ID="rdoVipNoN" runat="server" GroupName="rdoVipNo" Text="是" /></div>
    <div>禁止键盘输入储值卡号：<asp:RadioButton ID="rdoChuzhiNoY" runat="server" GroupName="rdoChuzhiNo" Text="否" />
    <asp:RadioButton ID="rdoChuzhiNoN" runat="server" GroupName="rdoChuzhiNo" Text="是" /></div>
    <div>输入会员后，提示挂账信息：<asp:RadioButton ID="rdoVipMsgGZY" runat="server" GroupName="rdoVipMsgGZ" Text="是" />
    <asp:RadioButton ID="rdoVipMsgGZN" runat="server" GroupName="rdoVipMsgGZ" Text="否" /></div>
    <div>前台输入会员号优先精准匹配：<asp:RadioButton ID="rdoVipJZFirstY" runat="server" GroupName="rdoVipJZFirst" Text="是" />
    <asp:RadioButton ID="rdoVipJZFirstN" runat="server" GroupName="rdoVipJZFirst" Text="否" /></div>
    <div>输入会员号允许模糊查询：<asp:RadioButton ID="rdoIsLikeY" runat="server" GroupName="rdoIsLike" Text="否" />
    <asp:RadioButton ID="rdoIsLikeN" runat="server" GroupName="rdoIsLike" Text="是" /></div>
    <div>输入会员号允许模糊查询范围：<asp:CheckBox ID="chkCardID" runat="server" Text="卡ID" />
    <asp:CheckBox ID="chkCardNo" runat="server" Text="卡号" />
    <asp:CheckBox ID="chkMobile" runat="server" Text="手机号" />
    <asp:CheckBox ID="chkTel" runat="server" Text="电话" />
    <asp:CheckBox ID="chkVipName" runat="server" Text="姓名" />
    <asp:CheckBox ID="chkVipZJM" runat="server" Text="助记码" /></div>
    <div>销售会员提示自定义：</div><asp:CheckBox ID="chkCard_Id" runat="server" Text="卡ID" />
    提示文字：<asp:TextBox ID="txtnum1" runat="server" />
    <asp:CheckBox ID="chkVip_Name" runat="server" Text="姓名" />
    提示文字：<asp:TextBox ID="txtnum2" runat="server" />
    <asp:CheckBox ID="chkLevel" runat="server" Text="等级" />
    提示文字：<asp:TextBox ID="txtnum3" runat="server" />
    <asp:CheckBox ID="chkPhone" runat="server" Text="手机号" />
    提示文字：<asp:TextBox ID="txtnum4" runat="server" />
    <asp:CheckBox ID="chkBirthday" runat="server" Text="生日" />
    提示文字：<asp:TextBox ID="txtnum5" runat="server" />
    <asp:CheckBox ID="chkScore" runat="server" Text="积分" />
    提示文字：<asp:TextBox ID="txtnum6" runat="server" />
    <asp:CheckBox ID="chkUsedate" runat="server" Text="有效期" />
    提示文字：<asp:TextBox ID="txtnum7" runat="server" />
    <asp:CheckBox ID="chkMemo" runat="server" Text="备注" />
    提示文字：<asp:TextBox ID="txtnum8" runat="server" />
    <asp:CheckBox ID="chkBranch_No" runat="server" Text="发卡门店" />
    提示文字：<asp:TextBox ID="txtnum9" runat="server" />
    <asp:CheckBox ID="chkSaleMan" runat="server" Text="营业员" />
    提示文字：<asp:TextBox ID="txtnum10" runat="server" />
    <div>前台会员卡和储值卡同时使用：<asp:RadioButton ID="rdoVipSavSameY" runat="server" GroupName="rdoVipSavSame" Text="是" />
    <asp:RadioButton ID="rdoVipSavSameN" runat="server" GroupName="rdoVipSavSame" Text="否" /></div>
    <div>前台找零金额记录：<asp:RadioButton ID="rdoPosChgSavY" runat="server" GroupName="rdoPosChgSav" Text="是" />
    <asp:RadioButton ID="rdoPosChgSavN" runat="server" GroupName="rdoPosChgSav" Text="否" /></div>
    <div>购物券付款找零：<asp:RadioButton ID="rdoShpPayChgN" runat="server" GroupName="rdoShpPayChg" Text="否" />
    <asp:RadioButton ID="rdoShpPayChgY" runat="server" GroupName="rdoShpPayChg" Text="是" /></div>
    <div>按单退货时默认退回礼券（如有礼券）：<asp:RadioButton ID="rdoReturnGiftCertY" runat="server" GroupName="rdoReturnGiftCert" Text="是" />
    <asp:RadioButton ID="rdoReturnGiftCertN" runat="server" GroupName="rdoReturnGiftCert" Text="否" /></div>
    <div>按单退货原单存在礼券付款时,可以部分退货：<asp:RadioButton ID="rdoGiftPartReturnY" runat="server" GroupName="rdoGiftPartReturn" Text="是" />
    <asp:RadioButton ID="rdoGiftPartReturnN" runat="server" GroupName="rdoGiftPartReturn" Text="否" /></div>
    <div>前台机注册增加审核功能：<asp:RadioButton ID="rdosPosApproveY" runat="server" GroupName="rdosPosApprove" Text="是" />
    <asp:RadioButton ID="rdosPosApproveN" runat="server" GroupName="rdosPosApprove" Text="否" /></div>
    <div>仅只支持按单退货：<asp:RadioButton ID="rdReturnBySheetY" runat="server" GroupName="rdReturnBySheet" Text="是" />
    <asp:RadioButton ID="rdReturnBySheetN" runat="server" GroupName="rdReturnBySheet" Text="否" /></div>
    <div>前台支持助记码销售：<asp:RadioButton ID="rdosZJMY" runat="server" GroupName="rdosZJM" Text="是" />
    <asp:RadioButton ID="rdosZJMN" runat="server" GroupName="rdosZJM" Text="否" /></div>
    <div>结算界面自动识别会员优惠券：<asp:RadioButton ID="rdoSetUserPopCouponWhenPay_Y" runat="server" GroupName="rdoSetUserPopCouponWhenPay_" OnCheckedChanged="rdoSetUserPopCouponWhenPay_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPay_N" runat="server" GroupName="rdoSetUserPopCouponWhenPay_" OnCheckedChanged="rdoSetUserPopCouponWhenPay_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>结算界面自动使用优惠券提示：<asp:RadioButton ID="rdoSetUserPopCouponWhenPayTip_Y" runat="server" GroupName="rdoSetUserPopCouponWhenPayTip_" Text="是" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPayTip_N" runat="server" GroupName="rdoSetUserPopCouponWhenPayTip_" Text="否" /></div>
    <div>结算界面自动使用储值付款：<asp:RadioButton ID="rdoSetUserPopSavPayWhenPay_Y" runat="server" GroupName="rdoSetUserPopSavPayWhenPay_" OnCheckedChanged="rdoSetUserPopSavPayWhenPay_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPay_N" runat="server" GroupName="rdoSetUserPopSavPayWhenPay_" OnCheckedChanged="rdoSetUserPopSavPayWhenPay_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>结算界面自动使用储值卡提示：<asp:RadioButton ID="rdoSetUserPopSavPayWhenPayTip_Y" runat="server" GroupName="rdoSetUserPopSavPayWhenPayTip_" Text="是" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPayTip_N" runat="server" GroupName="rdoSetUserPopSavPayWhenPayTip_" Text="否" /></div>
    <div>结算界面自动使用储值卡：<asp:RadioButton ID="rdoTotAutoUseSavCard_Y" runat="server" GroupName="rdoTotAutoUseSavCard_" Text="是" />
    <asp:RadioButton ID="rdoTotAutoUseSavCard_N" runat="server" GroupName="rdoTotAutoUseSavCard_" Text="否" /></div>
    <div>前台会员卡自动带出储值卡：<asp:RadioButton ID="rdoAutoCardY" runat="server" GroupName="rdoAutoCard" Text="是" />
    <asp:RadioButton ID="rdoAutoCardN" runat="server" GroupName="rdoAutoCard" Text="否" /></div>
    <div>前台销售商品编码入录禁止模糊查询：<asp:RadioButton ID="rdoSaleKeyY" runat="server" GroupName="rdoSaleKey" Text="是" />
    <asp:RadioButton ID="rdoSaleKeyN" runat="server" GroupName="rdoSaleKey" Text="否" /></div>
    <div>前台销售计重商品允许改数量：<asp:RadioButton ID="rdoScalQtyModifyY" runat="server" GroupName="rdoScalQtyModify" Text="是" />
    <asp:RadioButton ID="rdoScalQtyModifyN" runat="server" GroupName="rdoScalQtyModify" Text="否" /></div>
    <div>前台会员消费使用会员自身默认营业员：<asp:RadioButton ID="rdoVipPosSalemanY" runat="server" GroupName="rdoVipPosSaleman" Text="是" />
    <asp:RadioButton ID="rdoVipPosSalemanN" runat="server" GroupName="rdoVipPosSaleman" Text="否" /></div>
    <div>没有所属营销员的会员在前台结算自动绑定当前营销员：<asp:RadioButton ID="rdoVipBindSaleManY" runat="server" GroupName="rdoVipBindSaleMan" Text="是" />
    <asp:RadioButton ID="rdoVipBindSaleManN" runat="server" GroupName="rdoVipBindSaleMan" Text="否" /></div>
    <div>按单退货时，如含储值卡付款则默认退回储值卡：<asp:RadioButton ID="rdoSavPaySavReturnY" runat="server" GroupName="rdoSavPaySavReturn" OnCheckedChanged="rdoSavPaySavReturnY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSavPaySavReturnN" runat="server" GroupName="rdoSavPaySavReturn" OnCheckedChanged="rdoSavPaySavReturnN_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <asp:CheckBox ID="chkNoMsg" runat="server" Text="不显示消息提醒" />
    <div>若原单具有移动支付方式，提示操作员：<asp:RadioButton ID="rdoReturnAmtTips_Y" runat="server" GroupName="rdoReturnAmtTips_" Text="是" />
    <asp:RadioButton ID="rdoReturnAmtTips_N" runat="server" GroupName="rdoReturnAmtTips_" Text="否" /></div>
    <div>只允许会员使用寄存功能：<asp:RadioButton ID="rhoOblyVIPUseJCY" runat="server" GroupName="rhoOblyVIPUseJC" Text="是" />
    <asp:RadioButton ID="rhoOblyVIPUseJCN" runat="server" GroupName="rhoOblyVIPUseJC" Text="否" /></div>
    <div>禁止跨店寄存：<asp:RadioButton ID="rhoOnlyBranchUseJCY" runat="server" GroupName="rhoOnlyBranchUseJC" Text="是" />
    <asp:RadioButton ID="rhoOnlyBranchUseJCN" runat="server" GroupName="rhoOnlyBranchUseJC" Text="否" /></div>
    <table><tr id="JCLimitDaysShow" runat="server"><td></td></tr></table>
    <div>前台寄存只寄存n天内的销售单：<asp:RadioButton ID="rdoJCLimitDaysY" runat="server" GroupName="rdoJCLimitDays" OnCheckedChanged="rdoJCLimitDaysY_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoJCLimitDaysN" runat="server" GroupName="rdoJCLimitDays" OnCheckedChanged="rdoJCLimitDaysN_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>限制天数：<asp:TextBox ID="JCLimitDays" runat="server" /></div>
    <div>加盟商跨店取货：<asp:RadioButton ID="rdoJMZBJCQHY" runat="server" GroupName="rdoJMZBJCQH" Text="是" />
    <asp:RadioButton ID="rdoJMZBJCQHN" runat="server" GroupName="rdoJMZBJCQH" Text="否" /></div>
    <div>寄存允许跨店取货：<asp:RadioButton ID="rdoluggegeY" runat="server" GroupName="rdoluggege" Text="是" />
    <asp:RadioButton ID="rdoluggegeN" runat="server" GroupName="rdoluggege" Text="否" /></div>
    <div>加盟商跨店取货：<asp:RadioButton ID="rdoFibJmdQHY" runat="server" GroupName="rdoFibJmdQH" Text="是" />
    <asp:RadioButton ID="rdoFibJmdQHN" runat="server" GroupName="rdoFibJmdQH" Text="否" /></div>
    <div>寄存取货时若此单有欠款则扣留等额的寄存商品：<asp:RadioButton ID="rdoDetainGoodsY" runat="server" GroupName="rdoDetainGoods" Text="是" />
    <asp:RadioButton ID="rdoDetainGoodsN" runat="server" GroupName="rdoDetainGoods" Text="否" /></div>
    <div>寄存取货时不能输入小数：<asp:RadioButton ID="rdoJCNoPointY" runat="server" GroupName="rdoJCNoPoint" Text="是" />
    <asp:RadioButton ID="rdoJCNoPointN" runat="server" GroupName="rdoJCNoPoint" Text="否" /></div>
    <div>前台提醒孕妇怀孕情况：<asp:RadioButton ID="rdoYFHYQKY" runat="server" GroupName="rdoYFHYQK" Text="是" />
    <asp:RadioButton ID="rdoYFHYQKN" runat="server" GroupName="rdoYFHYQK" Text="否" /></div>
    <div>前台提醒宝宝生日情况：<asp:RadioButton ID="rdoBBSRQKY" runat="server" GroupName="rdoBBSRQK" Text="是" />
    <asp:RadioButton ID="rdoBBSRQKN" runat="server" GroupName="rdoBBSRQK" Text="否" /></div>
    <div>孕妇预产期提醒时间：<asp:TextBox ID="txtYCQTXSJ" runat="server" /></div>
    <div>取消订货时，如含储值卡付款则默认退回储值卡：<asp:RadioButton ID="rdoCustOrderSavPayReturnSavY" runat="server" GroupName="rdoCustOrderSavPayReturnSav" Text="是" />
    <asp:RadioButton ID="rdoCustOrderSavPayReturnSavN" runat="server" GroupName="rdoCustOrderSavPayReturnSav" Text="否" /></div>
    <div>对于一单销售是否可使用多个类型代金券：<asp:RadioButton ID="rdoDJQServalUseY" runat="server" GroupName="rdoDJQServalUse" Text="是" />
    <asp:RadioButton ID="rdoDJQServalUseN" runat="server" GroupName="rdoDJQServalUse" Text="否" /></div>
    <div>前台通过授权卡进行授权（限磁卡）：<asp:RadioButton ID="rdoCKSQY" runat="server" GroupName="rdoCKSQ" Text="是" />
    <asp:RadioButton ID="rdoCKSQN" runat="server" GroupName="rdoCKSQ" Text="否" /></div>
    <div>【抹零不允许超过】：<asp:TextBox ID="txtPosChgAmt" runat="server" /></div>
    <asp:Label ID="lbPosChgNoLimitAmt" runat="server"></asp:Label>
    <div>前台会员查询支持线上会员查询：<asp:RadioButton ID="rdoPosVipScanCodeY" runat="server" GroupName="rdoPosVipScanCode" Text="是" />
    <asp:RadioButton ID="rdoPosVipScanCodeN" runat="server" GroupName="rdoPosVipScanCode" Text="否" /></div>
    <div>储值卡付款余额不足时弹出充值窗口：<asp:RadioButton ID="rdoPromptOfInsufficientBalY" runat="server" GroupName="rdoPromptOfInsufficientBal" Text="是" />
    <asp:RadioButton ID="rdoPromptOfInsufficientBalN" runat="server" GroupName="rdoPromptOfInsufficientBal" Text="否" /></div>
    <div>仅限会员挂账：<asp:RadioButton ID="rdOnlyMembersDebtsY" runat="server" GroupName="rdOnlyMembersDebts" Text="是" />
    <asp:RadioButton ID="rdOnlyMembersDebtsN" runat="server" GroupName="rdOnlyMembersDebts" Text="否" /></div>
    <div>禁止计次充值手工录入：<asp:RadioButton ID="rdNoJCEnterY" runat="server" GroupName="rdNoJCEnter" Text="是" />
    <asp:RadioButton ID="rdNoJCEnterN" runat="server" GroupName="rdNoJCEnter" Text="否" /></div>
    <div>前台计次消费必须选择技师：<asp:RadioButton ID="rdJCTechEnterY" runat="server" GroupName="rdJCTechEnter" Text="是" />
    <asp:RadioButton ID="rdJCTechEnterN" runat="server" GroupName="rdJCTechEnter" Text="否" /></div>
    <div>捆绑商品允许寄存：<asp:RadioButton ID="rdoCombsplitItemnoJCY" runat="server" GroupName="rdoCombsplitItemnoJC" Text="是" />
    <asp:RadioButton ID="rdoCombsplitItemnoJCN" runat="server" GroupName="rdoCombsplitItemnoJC" Text="否" /></div>
    <div>按付款方式设置开启钱箱：<asp:RadioButton ID="rdOpenDrawerByPayWayY" runat="server" GroupName="rdOpenDrawerByPayWay" Text="是" />
    <asp:RadioButton ID="rdOpenDrawerByPayWayN" runat="server" GroupName="rdOpenDrawerByPayWay" Text="否" /></div>
    <div>前台收银员通用：<asp:RadioButton ID="rdPosCashierAllBranchUse_Y" runat="server" GroupName="rdPosCashierAllBranchUse_" OnCheckedChanged="rdPosCashierAllBranchUse_Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdPosCashierAllBranchUse_N" runat="server" GroupName="rdPosCashierAllBranchUse_" OnCheckedChanged="rdPosCashierAllBranchUse_N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <asp:CheckBox ID="chkIsHead" runat="server" Text="仅限总部" />
    <div>快速录单可以审核：<asp:RadioButton ID="rdoQROpenApprove_Y" runat="server" GroupName="rdoQROpenApprove_" Text="是" />
    <asp:RadioButton ID="rdoQROpenApprove_N" runat="server" GroupName="rdoQROpenApprove_" Text="否" /></div>
    <div>结算时弹出购物券选择：<asp:RadioButton ID="rdoGWQSelect_Y" runat="server" GroupName="rdoGWQSelect_" Text="是" />
    <asp:RadioButton ID="rdoGWQSelect_N" runat="server" GroupName="rdoGWQSelect_" Text="否" /></div>
    <div>结算界面自动默认销售金额为结算金额：<asp:RadioButton ID="rdoDefaultAmount_Y" runat="server" GroupName="rdoDefaultAmount_" Text="是" />
    <asp:RadioButton ID="rdoDefaultAmount_N" runat="server" GroupName="rdoDefaultAmount_" Text="否" /></div>
    <div>银行卡结账时必须输入银行卡号：<asp:RadioButton ID="rdoBankPayRequireCardNo_Y" runat="server" GroupName="rdoBankPayRequireCardNo_" Text="是" />
    <asp:RadioButton ID="rdoBankPayRequireCardNo_N" runat="server" GroupName="rdoBankPayRequireCardNo_" Text="否" /></div>
    <div>允许总部为门店发放礼券：<asp:RadioButton ID="RadioSendBranchY" runat="server" GroupName="RadioSendBranch" Text="是" />
    <asp:RadioButton ID="RadioSendBranchN" runat="server" GroupName="RadioSendBranch" Text="否" /></div>
    <table><tr id="trOutGoods" runat="server"><td></td></tr></table>
    <div>前台淘汰商品下载：<asp:RadioButton ID="rdoOutGoods_Y" runat="server" GroupName="rdoOutGoods_" Text="是" />
    <asp:RadioButton ID="rdoOutGoods_N" runat="server" GroupName="rdoOutGoods_" Text="否" /></div>
    <table><tr id="trCodeSearchLike" runat="server"><td></td></tr></table>
    <div>前台销售支持附加码后6位模糊查询：<asp:RadioButton ID="rdoCodeSearchLike_Y" runat="server" GroupName="rdoCodeSearchLike_" Text="是" />
    <asp:RadioButton ID="rdoCodeSearchLike_N" runat="server" GroupName="rdoCodeSearchLike_" Text="否" /></div>
    <table><tr id="trAlertRMBPay" runat="server"><td></td></tr></table>
    <div>前台人民币现金结算时需操作员再次确认：<asp:RadioButton ID="rdoAlertRMBPay_Y" runat="server" GroupName="rdoAlertRMBPay_" Text="是" />
    <asp:RadioButton ID="rdoAlertRMBPay_N" runat="server" GroupName="rdoAlertRMBPay_" Text="否" /></div>
    <div>会员寄存取货输入密码：<asp:RadioButton ID="rdoQHPwdY" runat="server" GroupName="rdoQHPwd" Text="是" />
    <asp:RadioButton ID="rdoQHPwdN" runat="server" GroupName="rdoQHPwd" Text="否" /></div>
    <table><tr id="trQHCheckMode" runat="server"><td></td></tr></table>
    <div>会员寄存取货输入验证码：<asp:RadioButton ID="rdoQHCheckMode_Y" runat="server" GroupName="rdoQHCheckMode_" Text="是" />
    <asp:RadioButton ID="rdoQHCheckMode_N" runat="server" GroupName="rdoQHCheckMode_" Text="否" /></div>
    <div>取货验证码有效期：<asp:TextBox ID="txtQHCodeValidTime" runat="server" /></div>
    <div>取货验证码发送模式：<asp:RadioButton ID="rdoQHCodeModel1" runat="server" GroupName="rdoQHCodeModel" Text="模式2" />
    <asp:RadioButton ID="rdoQHCodeModel2" runat="server" GroupName="rdoQHCodeModel" Text="模式1" />
    <asp:RadioButton ID="rdoQHCodeModel3" runat="server" GroupName="rdoQHCodeModel" Text="模式0" /></div>
    <table><tr id="trQHCheckModifyMobile" runat="server"><td></td></tr></table>
    <div>会员取货验证码校验时允许修改手机号：<asp:RadioButton ID="rdoQHCheckModifyMobile_Y" runat="server" GroupName="rdoQHCheckModifyMobile_" Text="是" />
    <asp:RadioButton ID="rdoQHCheckModifyMobile_N" runat="server" GroupName="rdoQHCheckModifyMobile_" Text="否" /></div>
    <div>会员寄存取货时收银员可以查看验证码：<asp:RadioButton ID="rdoLookCodeY" runat="server" GroupName="rdoLookCode" Text="是" />
    <asp:RadioButton ID="rdoLookCodeN" runat="server" GroupName="rdoLookCode" Text="否" /></div>
    <div>会员寄存取货时自动填写验证码：<asp:RadioButton ID="rdoAutoFillCodeY" runat="server" GroupName="rdoAutoFillCode" Text="是" />
    <asp:RadioButton ID="rdoAutoFillCodeN" runat="server" GroupName="rdoAutoFillCode" Text="否" /></div>
    <div>交易查询仅允许查询最后一单：<asp:RadioButton ID="rdoOnlySearchLastOrder_Y" runat="server" GroupName="rdoOnlySearchLastOrder_" Text="是" />
    <asp:RadioButton ID="rdoOnlySearchLastOrder_N" runat="server" GroupName="rdoOnlySearchLastOrder_" Text="否" /></div>
    <div>禁止前台销售手工输入批次号销售：<asp:RadioButton ID="rdoBanInputBatchSale_Y" runat="server" GroupName="rdoBanInputBatchSale_" Text="是" />
    <asp:RadioButton ID="rdoBanInputBatchSale_N" runat="server" GroupName="rdoBanInputBatchSale_" Text="否" /></div>
    <div>前台移动支付支持与其他付款方式同时存在再次确认：<asp:RadioButton ID="rdoRMBPayY" runat="server" GroupName="rdoRMBPay" Text="是" />
    <asp:RadioButton ID="rdoRMBPayN" runat="server" GroupName="rdoRMBPay" Text="否" /></div>
    <div>扫码支付即会员：<asp:RadioButton ID="rdoPayCorrespond_Y" runat="server" GroupName="rdoPayCorrespond_" OnCheckedChanged="rdoPayCorrespond_Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPayCorrespond_N" runat="server" GroupName="rdoPayCorrespond_" OnCheckedChanged="rdoPayCorrespond_N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <asp:CheckBox ID="cbNoTipsUnVip" runat="server" Text="不提示未找到会员的警告框" />
    <div>未使用的券包允许退款：<asp:RadioButton ID="rdoNoUserGiftGroup_Y" runat="server" GroupName="rdoNoUserGiftGroup_" Text="是" />
    <asp:RadioButton ID="rdoNoUserGiftGroup_N" runat="server" GroupName="rdoNoUserGiftGroup_" Text="否" /></div>
    <div>线下同类型礼券每单只能使用一张：<asp:RadioButton ID="rdoGiftOnlyUseOne_Y" runat="server" GroupName="rdoGiftOnlyUseOne_" Text="是" />
    <asp:RadioButton ID="rdoGiftOnlyUseOne_N" runat="server" GroupName="rdoGiftOnlyUseOne_" Text="否" /></div>
    <div>【线上礼券付款单次限用】：<asp:TextBox ID="TxtOnlineGfitNum" runat="server" /></div>
    <div>待核销消息提醒：<asp:RadioButton ID="rdoToBeCancel_Y" runat="server" GroupName="rdoToBeCancel_" Text="是" />
    <asp:RadioButton ID="rdoToBeCancel_N" runat="server" GroupName="rdoToBeCancel_" Text="否" /></div>
    <div>礼券汇总允许跨门店查询：<asp:RadioButton ID="rdoGiftQueryNoLimit_Y" runat="server" GroupName="rdoGiftQueryNoLimit_" Text="是" />
    <asp:RadioButton ID="rdoGiftQueryNoLimit_N" runat="server" GroupName="rdoGiftQueryNoLimit_" Text="否" /></div>
    <div>前台会员消费查询不限制门店：<asp:RadioButton ID="rdoVipSaleQueryAllY" runat="server" GroupName="rdoVipSaleQueryAll" Text="是" />
    <asp:RadioButton ID="rdoVipSaleQueryAllN" runat="server" GroupName="rdoVipSaleQueryAll" Text="否" /></div>
    <div>结算加速：<asp:RadioButton ID="rdoAsyncTotY" runat="server" GroupName="rdoAsyncTot" Text="是" />
    <asp:RadioButton ID="rdoAsyncTotN" runat="server" GroupName="rdoAsyncTot" Text="否" /></div>
    <div>前台会员一键查询模式：<asp:RadioButton ID="rdoCommonVipInputY" runat="server" GroupName="rdoCommonVipInput" Text="是" />
    <asp:RadioButton ID="rdoCommonVipInputN" runat="server" GroupName="rdoCommonVipInput" Text="否" /></div>
    <div>前台IC卡类型允许手工输入会员号：<asp:RadioButton ID="rdoICVipInputY" runat="server" GroupName="rdoICVipInput" Text="是" />
    <asp:RadioButton ID="rdoICVipInputN" runat="server" GroupName="rdoICVipInput" Text="否" /></div>
    <div>按单退货禁止更改营业员：<asp:RadioButton ID="rdoReturnNotModSaleManY" runat="server" GroupName="rdoReturnNotModSaleMan" Text="是" />
    <asp:RadioButton ID="rdoReturnNotModSaleManN" runat="server" GroupName="rdoReturnNotModSaleMan" Text="否" /></div>
    <div>前台小票启用新格式：<asp:RadioButton ID="rdoFlowNoPrintNewTypeY" runat="server" GroupName="rdoFlowNoPrintNewType" Text="是" />
    <asp:RadioButton ID="rdoFlowNoPrintNewTypeN" runat="server" GroupName="rdoFlowNoPrintNewType" Text="否" /></div>
    <div>前台增加PLUS会员欢迎提示：<asp:RadioButton ID="rdoPlusWelcomeTipsY" runat="server" GroupName="rdoPlusWelcomeTips" Text="是" />
    <asp:RadioButton ID="rdoPlusWelcomeTipsN" runat="server" GroupName="rdoPlusWelcomeTips" Text="否" /></div>
    <div>前台增加PLUS会员身份验证：<asp:RadioButton ID="rdoPlusAuthenticationY" runat="server" GroupName="rdoPlusAuthentication" Text="是" />
    <asp:RadioButton ID="rdoPlusAuthenticationN" runat="server" GroupName="rdoPlusAuthentication" Text="否" /></div>
    <div>储值消费时限发卡门店使用：<asp:RadioButton ID="rdoSavPayUseSendBranchNoY" runat="server" GroupName="rdoSavPayUseSendBranchNo" Text="是" />
    <asp:RadioButton ID="rdoSavPayUseSendBranchNoN" runat="server" GroupName="rdoSavPayUseSendBranchNo" Text="否" /></div>
    <div>前台促销送券时，券类型限定发放门店必须包含当前门店：<asp:RadioButton ID="rdoSpecSendGiftFiterBrandY" runat="server" GroupName="rdoSpecSendGiftFiterBrand" Text="是" />
    <asp:RadioButton ID="rdoSpecSendGiftFiterBrandN" runat="server" GroupName="rdoSpecSendGiftFiterBrand" Text="否" /></div>
    <div>按单退货时，如果RMB退款金额超出原单RMB付款金额则给出提示：<asp:RadioButton ID="rdoPosReturnBySheetRmbTipY" runat="server" GroupName="rdoPosReturnBySheetRmbTip" Text="是" />
    <asp:RadioButton ID="rdoPosReturnBySheetRmbTipN" runat="server" GroupName="rdoPosReturnBySheetRmbTip" Text="否" /></div>
    <div>前台销售成分商品，当库存不足时，自动拆分成成分商品：<asp:RadioButton ID="rdoPosSalePartItemNoStockCfY" runat="server" GroupName="rdoPosSalePartItemNoStockCf" Text="是" />
    <asp:RadioButton ID="rdoPosSalePartItemNoStockCfN" runat="server" GroupName="rdoPosSalePartItemNoStockCf" Text="否" /></div>
    <div>前台礼券付款后不再赠送礼券：<asp:RadioButton ID="rdoCertPayNotSendY" runat="server" GroupName="rdoCertPayNotSend" Text="是" />
    <asp:RadioButton ID="rdoCertPayNotSendN" runat="server" GroupName="rdoCertPayNotSend" Text="否" /></div>
    <div>买满送时，与赠送商品相同货号的特价商品恢复原价：<asp:RadioButton ID="rdoMMSSourcePriceY" runat="server" GroupName="rdoMMSSourcePrice" OnCheckedChanged="rdoMMSSourcePrice_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoMMSSourcePriceN" runat="server" GroupName="rdoMMSSourcePrice" OnCheckedChanged="rdoMMSSourcePrice_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>买满送时，与赠送商品相同货号的特价商品恢复原价：<asp:RadioButton ID="rdoMMSSourcePriceALLY" runat="server" GroupName="rdoMMSSourcePriceALL" OnCheckedChanged="rdoMMSSourcePriceALL_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoMMSSourcePriceALLN" runat="server" GroupName="rdoMMSSourcePriceALL" OnCheckedChanged="rdoMMSSourcePriceALL_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>客至断网会员销售：<asp:RadioButton ID="rdPosKZVipOffline_Y" runat="server" GroupName="rdPosKZVipOffline_" Text="是" />
    <asp:RadioButton ID="rdPosKZVipOffline_N" runat="server" GroupName="rdPosKZVipOffline_" Text="否" /></div>
    <div>客至寄存/取货功能：<asp:RadioButton ID="rdPosKZVipStHid_Y" runat="server" GroupName="rdPosKZVipStHid_" Text="是" />
    <asp:RadioButton ID="rdPosKZVipStHid_N" runat="server" GroupName="rdPosKZVipStHid_" Text="否" /></div>
    <div>客至零售中台/客至专业版：<asp:RadioButton ID="rdPosKZPlatform_Pro" runat="server" GroupName="rdPosKZPlatform" OnCheckedChanged="rdPosKZPlatform_Pro_CheckedChanged" AutoPostBack="True" Text="否" />
    <asp:RadioButton ID="rdPosKZPlatform_Plat" runat="server" GroupName="rdPosKZPlatform" OnCheckedChanged="rdPosKZPlatform_Plat_CheckedChanged" AutoPostBack="True" Text="是" /></div>
    <asp:CheckBox ID="cbEnableSIXUNVIP" runat="server" Text="仅限总部" />
    <asp:CheckBox ID="cbEnableKZYTH" runat="server" Text="启用客至一体化" />
    <table><tr id="trAutomaticGetbill" runat="server"><td></td></tr></table>
    <div>前台自动接单打印：<asp:RadioButton ID="rdoAutomaticGetbill_Y" runat="server" GroupName="rdoAutomaticGetbill_" Text="是" />
    <asp:RadioButton ID="rdoAutomaticGetbill_N" runat="server" GroupName="rdoAutomaticGetbill_" Text="否" /></div>
    <div>缴款金额低于实收金额的提示金额：<asp:TextBox ID="txtJKAmtDown" runat="server" />
    <asp:RadioButton ID="rdoJKAmtDownN" runat="server" GroupName="rdoJKAmtDown" Text="否" />
    <asp:RadioButton ID="rdoJKAmtDownY" runat="server" GroupName="rdoJKAmtDown" Text="是" />
    <asp:RadioButton ID="rdoJKAmtDownY1" runat="server" GroupName="rdoJKAmtDown" Text="是(方式2)" /></div>
    <div>缴款金额高于实收金额的提示金额：<asp:TextBox ID="txtJKAmtUp" runat="server" />
    <asp:RadioButton ID="rdoJKAmtUpN" runat="server" GroupName="rdoJKAmtUp" Text="否" />
    <asp:RadioButton ID="rdoJKAmtUpY" runat="server" GroupName="rdoJKAmtUp" Text="是" />
    <asp:RadioButton ID="rdoJKAmtUpY1" runat="server" GroupName="rdoJKAmtUp" Text="是(方式2)" /></div>
    <div>收银缴款允许负缴款录入：<asp:RadioButton ID="rdoJKAmtFsY" runat="server" GroupName="rdoJKAmtFs" Text="是" />
    <asp:RadioButton ID="rdoJKAmtFsN" runat="server" GroupName="rdoJKAmtFs" Text="否" /></div>
    <div>允许前台调价：<input type="radio" id="ChangSalePriceY" runat="server" name="ChangSalePrice" />是
    <input type="radio" id="ChangSalePriceN" runat="server" name="ChangSalePrice" />否</div>
    <div>允许前台制作分店要货单：<input type="radio" id="TakeGoodsY" runat="server" name="TakeGoods" />是
    <input type="radio" id="TakeGoodsN" runat="server" name="TakeGoods" />否</div>
    <div>服务器名称：<input type="text" id="txtServerName" runat="server" /></div>
    <div>端口：<input type="text" id="txtServerPort" runat="server" /></div>
    <div>登录名：<input type="text" id="txtServerLoginName" runat="server" /></div>
    <div>密码：<input type="text" id="txtServerLoginPassword" runat="server" /></div>
    <div>数据库名称：<input type="text" id="txtDbName" runat="server" /></div>
    <div>是否启用促销中台功能(适用安卓POS)：<asp:RadioButton ID="rdoAndroidPromY" runat="server" GroupName="rdoAndroidProm" OnCheckedChanged="rdoAndroidProm_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoAndroidPromN" runat="server" GroupName="rdoAndroidProm" OnCheckedChanged="rdoAndroidProm_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>是否启用促销方案：<asp:RadioButton ID="rdoAndroidPromPlanY" runat="server" GroupName="rdoAndroidPromPlan" Text="是" />
    <asp:RadioButton ID="rdoAndroidPromPlanN" runat="server" GroupName="rdoAndroidPromPlan" Text="否" /></div>
    <div>优惠过的商品参与买满促销：<asp:RadioButton ID="rdoAndroidDiscountInPromY" runat="server" GroupName="rdoAndroidDiscountInProm" Text="是" />
    <asp:RadioButton ID="rdoAndroidDiscountInPromN" runat="server" GroupName="rdoAndroidDiscountInProm" Text="否" /></div>
    <div>相同促销范围的买满送赠品促销方案只能选择一个：<asp:RadioButton ID="rdoAndroidOnlyOneInSameRangeY" runat="server" GroupName="rdoAndroidOnlyOneInSameRange" Text="是" />
    <asp:RadioButton ID="rdoAndroidOnlyOneInSameRangeN" runat="server" GroupName="rdoAndroidOnlyOneInSameRange" Text="否" /></div>
    <div>前台促销选择赠品/礼券时允许修改赠送数量：<asp:RadioButton ID="rdoAndroidModifyQtyWhenSendY" runat="server" GroupName="rdoAndroidModifyQtyWhenSend" Text="是" />
    <asp:RadioButton ID="rdoAndroidModifyQtyWhenSendN" runat="server" GroupName="rdoAndroidModifyQtyWhenSend" Text="否" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
<script type="text/javascript">
    /* After a save the options that depend on a radio are open or closed again as the page opens them (GetData):
       the per-kind stock boxes follow 销售零(负)库存商品, the prompts follow their 弹出 radios, the member-number
       boxes follow 输入会员号, the platform options follow 促销中台. */
    function SetRadio() {
        function on(id) { var e = _el(id); return !!(e && e.checked); }
        function open(ids, flag) { ids.forEach(function (id) { var e = _el(id); if (e) e.disabled = !flag; }); }
        open(['cbStandardItems', 'cbBatchItems'], on('rdoStoteSaleY'));
        open(['rdoSetUserPopCouponWhenPayTip_Y', 'rdoSetUserPopCouponWhenPayTip_N'], on('rdoSetUserPopCouponWhenPay_Y'));
        open(['rdoSetUserPopSavPayWhenPayTip_Y', 'rdoSetUserPopSavPayWhenPayTip_N'], on('rdoSetUserPopSavPayWhenPay_Y'));
        open(['ckbSaleVipAutoJalviNo', 'ckbSaleVipAutoKZ'], on('rdoSaleVipNoInputY'));
        open(['rdoAndroidPromPlanY', 'rdoAndroidPromPlanN', 'rdoAndroidDiscountInPromY', 'rdoAndroidDiscountInPromN',
            'rdoAndroidOnlyOneInSameRangeY', 'rdoAndroidOnlyOneInSameRangeN', 'rdoAndroidModifyQtyWhenSendY', 'rdoAndroidModifyQtyWhenSendN'], on('rdoAndroidPromY'));
    }
</script>
</asp:Content>
