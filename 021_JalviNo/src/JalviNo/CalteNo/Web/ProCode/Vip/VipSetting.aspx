<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="会员设置" Inherits="ProCode_Vip_VipSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>会员设置</h3>
    <div>前台会员号不可见：<asp:RadioButton ID="rdo3" runat="server" GroupName="rdo3_grp" Text="是" />
    <asp:RadioButton ID="rdo3_2" runat="server" GroupName="rdo3_grp" Text="否" /></div>
    <div>会员卡消费不需要输入密码：<asp:RadioButton ID="rdo5" runat="server" GroupName="rdo5_grp" Text="是" />
    <asp:RadioButton ID="rdo5_2" runat="server" GroupName="rdo5_grp" Text="否" /></div>
    <div>会员积分付款输入密码：<asp:RadioButton ID="rdoScorePwdY" runat="server" GroupName="rdoScorePwd" Text="是" />
    <asp:RadioButton ID="rdoScorePwdN" runat="server" GroupName="rdoScorePwd" Text="否" /></div>
    <div>前台储值卡付款输入密码：<asp:RadioButton ID="rdoPayPwdY" runat="server" GroupName="rdoPayPwd" Text="是" />
    <asp:RadioButton ID="rdoPayPwdN" runat="server" GroupName="rdoPayPwd" Text="否" /></div>
    <div>自动弹出积分付款窗口：<asp:RadioButton ID="rdo7" runat="server" GroupName="rdo7_grp" Text="是" />
    <asp:RadioButton ID="rdo7_2" runat="server" GroupName="rdo7_grp" Text="否" /></div>
    <div>允许0积分兑换礼品：<asp:RadioButton ID="rdo8" runat="server" GroupName="rdo8_grp" Text="是" />
    <asp:RadioButton ID="rdo8_2" runat="server" GroupName="rdo8_grp" Text="否" /></div>
    <div>生日会员提醒包含天数：<asp:TextBox ID="txtVipBrith" runat="server" /></div>
    <div>预产期提醒包含天数：<asp:TextBox ID="txtPreProduction" runat="server" /></div>
    <div>宝宝生日提醒包含天数：<asp:TextBox ID="txtBabyBrith" runat="server" /></div>
    <div>积分默认有效期：<asp:TextBox ID="txtVipValidDay" runat="server" /></div>
    <div>储值默认有效期：<asp:TextBox ID="txtSaveValidDay" runat="server" /></div>
    <div>会员手机号不允许重复：<asp:RadioButton ID="rdo9" runat="server" GroupName="rdo9_grp" Text="是" />
    <asp:RadioButton ID="rdo9_2" runat="server" GroupName="rdo9_grp" Text="否" /></div>
    <div>会员其它ID号不允许重复：<asp:RadioButton ID="rdoSocialY" runat="server" GroupName="rdoSocial" Text="是" />
    <asp:RadioButton ID="rdoSocialN" runat="server" GroupName="rdoSocial" Text="否" /></div>
    <div>会员卡挂失后和废卡才能进行换卡：<asp:RadioButton ID="rdo10Y" runat="server" GroupName="rdo10" Text="是" />
    <asp:RadioButton ID="rdo10N" runat="server" GroupName="rdo10" Text="否" /></div>
    <div>会员消费支持跨店查询：<asp:RadioButton ID="rdoOtherBranchQtyY" runat="server" GroupName="rdoOtherBranchQty" Text="是" />
    <asp:RadioButton ID="rdoOtherBranchQtyN" runat="server" GroupName="rdoOtherBranchQty" Text="否" /></div>
    <div>会员档案允许修改发卡门店：<asp:RadioButton ID="rdoSetCardBranchY" runat="server" GroupName="rdoSetCardBranch" Text="是" />
    <asp:RadioButton ID="rdoSetCardBranchN" runat="server" GroupName="rdoSetCardBranch" Text="否" /></div>
    <div>会员档案修改发卡门店同步更新至线上：<asp:RadioButton ID="rdoModifyBranchToWXY" runat="server" GroupName="rdoModifyBranchToWX" Text="是" />
    <asp:RadioButton ID="rdoModifyBranchToWXN" runat="server" GroupName="rdoModifyBranchToWX" Text="否" /></div>
    <div>允许会员档案修改发卡人：<asp:RadioButton ID="rdoSetCardOperY" runat="server" GroupName="rdoSetCardOper" Text="是" />
    <asp:RadioButton ID="rdoSetCardOperN" runat="server" GroupName="rdoSetCardOper" Text="否" /></div>
    <div>允许会员档案修改推荐人卡ID：<asp:RadioButton ID="rdoSetReferrerIdY" runat="server" GroupName="rdoSetReferrerId" Text="是" />
    <asp:RadioButton ID="rdoSetReferrerIdN" runat="server" GroupName="rdoSetReferrerId" Text="否" /></div>
    <div>会员购买商品后预计：<asp:TextBox ID="txtTSDays" runat="server" /></div>
    <div>前台输入会员后提醒会员礼券信息：<asp:RadioButton ID="rdoPosNoticeGiftY" runat="server" GroupName="rdoPosNoticeGift" Text="是" />
    <asp:RadioButton ID="rdoPosNoticeGiftN" runat="server" GroupName="rdoPosNoticeGift" Text="否" /></div>
    <div>会员生日：<asp:DropDownList ID="ddlVipPrice" runat="server"><asp:ListItem Value="1" Text="会员价1" /><asp:ListItem Value="2" Text="会员价2" /><asp:ListItem Value="3" Text="会员价3" /><asp:ListItem Value="4" Text="会员价4" /><asp:ListItem Value="5" Text="会员价5" /></asp:DropDownList></div>
    <div>生日享受：<asp:DropDownList ID="ddlVipType" runat="server"><asp:ListItem Value="0" Text="零售价折扣" /><asp:ListItem Value="1" Text="会员价" /><asp:ListItem Value="2" Text="会员价折扣" /></asp:DropDownList></div>
    <div>会员生日价：价格/等级/折扣：<asp:TextBox ID="txtVipZK" runat="server" /></div>
    <div>可以使用积分付款时给予提醒：<asp:RadioButton ID="rdoVipPayY" runat="server" GroupName="rdoVipPay" Text="是" />
    <asp:RadioButton ID="rdoVipPayN" runat="server" GroupName="rdoVipPay" Text="否" /></div>
    <div>积分：<asp:TextBox ID="txtVipAcc" runat="server" /></div>
    <div>积分付款金额占整单金额最大比例：<asp:TextBox ID="txtVipRMB" runat="server" /></div>
    <div>储值：<asp:TextBox ID="txtSavPay" runat="server" /></div>
    <div>储值付款金额占整单金额最大比例：<asp:TextBox ID="txtSavRMB" runat="server" /></div>
    <table><tr id="IdeqTelShow" runat="server"><td></td></tr></table>
    <div>会员发卡卡号及手机号等于卡ID：<asp:RadioButton ID="rdoIdeqTelY" runat="server" GroupName="rdoIdeqTel" Text="是" />
    <asp:RadioButton ID="rdoIdeqTelN" runat="server" GroupName="rdoIdeqTel" Text="否" /></div>
    <table><tr id="trQuickMakeCard" runat="server"><td></td></tr></table>
    <div>快速发卡：<asp:RadioButton ID="rdoQuickMakeCardY" runat="server" GroupName="rdoQuickMakeCard" Text="是" />
    <asp:RadioButton ID="rdoQuickMakeCardN" runat="server" GroupName="rdoQuickMakeCard" Text="否" /></div>
    <table><tr id="trAfterSuccessSavAlert" runat="server"><td></td></tr></table>
    <div>办卡成功后提示充值：<asp:RadioButton ID="rdoAftSuccessSavAlertY" runat="server" GroupName="rdoAftSuccessSavAlert" Text="是" />
    <asp:RadioButton ID="rdoAftSuccessSavAlertN" runat="server" GroupName="rdoAftSuccessSavAlert" Text="否" /></div>
    <table><tr id="SpePrice" runat="server"><td></td></tr></table>
    <div>会员限量特价单：<asp:RadioButton ID="rdoSpePriceY" runat="server" GroupName="rdoSpePrice" Text="是" />
    <asp:RadioButton ID="rdoSpePriceN" runat="server" GroupName="rdoSpePrice" Text="否" /></div>
    <div>计次充值时自动选取会员营业员：<asp:RadioButton ID="rdoAutoVipSaleJCY" runat="server" GroupName="rdoAutoVipSaleJC" Text="是" />
    <asp:RadioButton ID="rdoAutoVipSaleJCN" runat="server" GroupName="rdoAutoVipSaleJC" Text="否" /></div>
    <div>前台会员计次充值需输入密码：<asp:RadioButton ID="rdoVipJiCiPwdY" runat="server" GroupName="rdoVipJiCiPwd" Text="是" />
    <asp:RadioButton ID="rdoVipJiCiPwdN" runat="server" GroupName="rdoVipJiCiPwd" Text="否" /></div>
    <div>前台会员计次消费需输入密码：<asp:RadioButton ID="rdoVipJiCiConPwdY" runat="server" GroupName="rdoVipJiCiConPwd" Text="是" />
    <asp:RadioButton ID="rdoVipJiCiConPwdN" runat="server" GroupName="rdoVipJiCiConPwd" Text="否" /></div>
    <div>前台会员计次充值允许根据会员等级进行折扣：<asp:RadioButton ID="rdoStoredDiscountY" runat="server" GroupName="rdoStoredDiscount" Text="是" />
    <asp:RadioButton ID="rdoStoredDiscountN" runat="server" GroupName="rdoStoredDiscount" Text="否" /></div>
    <table><tr id="DegreeShow" runat="server"><td></td></tr></table>
    <div>计次年卡每天使用【多少】次以上时提示：<asp:RadioButton ID="yearDegreeY" runat="server" GroupName="yearDegree" OnCheckedChanged="yearDegreeY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="yearDegreeN" runat="server" GroupName="yearDegree" OnCheckedChanged="yearDegreeN_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>1/：<asp:TextBox ID="yearDegreeNum" runat="server" /></div>
    <div>会员积分兑换输入密码：<asp:RadioButton ID="rdoScoreDhPwdY" runat="server" GroupName="rdoScoreDhPwd" Text="是" />
    <asp:RadioButton ID="rdoScoreDhPwdN" runat="server" GroupName="rdoScoreDhPwd" Text="否" /></div>
    <div>会员信息中孕婴基本信息为必填项：<asp:RadioButton ID="rdoNeedYfInfoInVipInfoY" runat="server" GroupName="rdoNeedYfInfoInVipInfo" Text="是" />
    <asp:RadioButton ID="rdoNeedYfInfoInVipInfoN" runat="server" GroupName="rdoNeedYfInfoInVipInfo" Text="否" /></div>
    <div>会员手机号不允许为空：<asp:RadioButton ID="rdoVipTelNotNull_Y" runat="server" GroupName="rdoVipTelNotNull_" Text="是" />
    <asp:RadioButton ID="rdoVipTelNotNull_N" runat="server" GroupName="rdoVipTelNotNull_" Text="否" /></div>
    <div>前台显示微会员标识：<asp:RadioButton ID="rdoShowWxVip_Y" runat="server" GroupName="rdoShowWxVip_" Text="是" />
    <asp:RadioButton ID="rdoShowWxVip_N" runat="server" GroupName="rdoShowWxVip_" Text="否" /></div>
    <div>前台其他区域会员无法使用提示：<asp:RadioButton ID="rdoShowOtherAreaMsgY" runat="server" GroupName="rdoShowOtherAreaMsg" Text="是" />
    <asp:RadioButton ID="rdoShowOtherAreaMsgN" runat="server" GroupName="rdoShowOtherAreaMsg" Text="否" /></div>
    <table><tr id="tr1" runat="server"><td></td></tr></table>
    <div>慧眼识人刷脸即会员：<asp:RadioButton ID="rdoJSFY" runat="server" GroupName="rdoJSF" Text="是" />
    <asp:RadioButton ID="rdoJSFN" runat="server" GroupName="rdoJSF" Text="否" /></div>
    <div>会员消费返利：<asp:RadioButton ID="radoVipSaleRebate_Y" runat="server" GroupName="radoVipSaleRebate_" Text="是" />
    <asp:RadioButton ID="radoVipSaleRebate_N" runat="server" GroupName="radoVipSaleRebate_" Text="否" /></div>
    <div>验证IC卡最新密码：<asp:RadioButton ID="rdoValidateM1Y" runat="server" GroupName="rdoValidateM1" Text="是" />
    <asp:RadioButton ID="rdoValidateM1N" runat="server" GroupName="rdoValidateM1" Text="否" /></div>
    <div>加盟店独立会员默认设置：<asp:RadioButton ID="rdoVipDefaultBranchY" runat="server" GroupName="rdoVipDefaultBranch" Text="是" />
    <asp:RadioButton ID="rdoVipDefaultBranchN" runat="server" GroupName="rdoVipDefaultBranch" Text="否" /></div>
    <div>前台会员发卡信息修改时须验证密码：<asp:RadioButton ID="rboModifyVIPCheck_Y" runat="server" GroupName="rboModifyVIPCheck_" Text="是" />
    <asp:RadioButton ID="rboModifyVIPCheck_N" runat="server" GroupName="rboModifyVIPCheck_" Text="否" /></div>
    <asp:CheckBox ID="chkVIP" runat="server" />
    <div>微商城会员注册按实际分店绑定：<asp:RadioButton ID="rdoRegisterUseRealBranch_Y" runat="server" GroupName="rdoRegisterUseRealBranch_" Text="是" />
    <asp:RadioButton ID="rdoRegisterUseRealBranch_N" runat="server" GroupName="rdoRegisterUseRealBranch_" Text="否" /></div>
    <div>PLUS会员自动升级：<asp:RadioButton ID="rdoPlusAutoUpgrade_Y" runat="server" GroupName="rdoPlusAutoUpgrade_" OnCheckedChanged="rdoPlusAutoUpgrade_Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPlusAutoUpgrade_N" runat="server" GroupName="rdoPlusAutoUpgrade_" Text="否" /></div>
    <div>PLUS会员自动降级：<asp:RadioButton ID="rdoPlusAutoDowngrade_Y" runat="server" GroupName="rdoPlusAutoDowngrade_" Text="是" />
    <asp:RadioButton ID="rdoPlusAutoDowngrade_N" runat="server" GroupName="rdoPlusAutoDowngrade_" Text="否" /></div>
    <div>微订单下单自动绑定会员推荐人：<asp:RadioButton ID="rdoWxSetReferrer_Y" runat="server" GroupName="rdoWxSetReferrer_" Text="是" />
    <asp:RadioButton ID="rdoWxSetReferrer_N" runat="server" GroupName="rdoWxSetReferrer_" Text="否" /></div>
    <div>前台未绑定微小店的会员登录时弹提示框：<asp:RadioButton ID="rdoVipWxdTips_Y" runat="server" GroupName="rdoVipWxdTips_" Text="是" />
    <asp:RadioButton ID="rdoVipWxdTips_N" runat="server" GroupName="rdoVipWxdTips_" Text="否" /></div>
    <div>会员生日不允许为空：<asp:RadioButton ID="rdoVipBirNotNull_Y" runat="server" GroupName="rdoVipBirNotNull_" Text="是" />
    <asp:RadioButton ID="rdoVipBirNotNull_N" runat="server" GroupName="rdoVipBirNotNull_" Text="否" /></div>
    <table><tr id="trPlusDjFlag" runat="server"><td></td></tr></table>
    <div>参与PLUS返利时保存为0：<asp:RadioButton ID="rdoPlusDjFlagY" runat="server" GroupName="rdoPlusDjFlag" Text="否" />
    <asp:RadioButton ID="rdoPlusDjFlagN" runat="server" GroupName="rdoPlusDjFlag" Text="是" /></div>
    <table><tr id="trPlusJfFlag" runat="server"><td></td></tr></table>
    <div>积分消费参与PLUS会员消费返利：<asp:RadioButton ID="rdoPlusJfFlagY" runat="server" GroupName="rdoPlusJfFlag" Text="是" />
    <asp:RadioButton ID="rdoPlusJfFlagN" runat="server" GroupName="rdoPlusJfFlag" Text="否" /></div>
    <div>PLUS方案作废后，会员原购买方案仍享受PLUS权益：<asp:RadioButton ID="rdoPlusStopHasRightY" runat="server" GroupName="rdoPlusStopHasRight" Text="是" />
    <asp:RadioButton ID="rdoPlusStopHasRightN" runat="server" GroupName="rdoPlusStopHasRight" Text="否" /></div>
    <table><tr id="trVipUseSpecSav" runat="server"><td></td></tr></table>
    <div>专项余额限制门店消费类型为且的关系：<asp:RadioButton ID="rdoVipUseSpecSavY" runat="server" GroupName="rdoVipUseSpecSav" Text="是" />
    <asp:RadioButton ID="rdoVipUseSpecSavN" runat="server" GroupName="rdoVipUseSpecSav" Text="否" /></div>
    <div>前台发卡营业员不能为空：<asp:RadioButton ID="rdoVipChooseSaleManY" runat="server" GroupName="rdoVipChooseSaleMan" Text="是" />
    <asp:RadioButton ID="rdoVipChooseSaleManN" runat="server" GroupName="rdoVipChooseSaleMan" Text="否" /></div>
    <div>会员按区域管理：<asp:RadioButton ID="rdoSetVipLevelAreaY" runat="server" GroupName="rdoSetVipLevelArea" OnCheckedChanged="rdoSetVipLevelAreaY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSetVipLevelAreaN" runat="server" GroupName="rdoSetVipLevelArea" Text="否" /></div>
    <div>会员按分店群组管理：<asp:RadioButton ID="rdoSetVipBranchGroupY" runat="server" GroupName="rdoSetVipBranchGroup" OnCheckedChanged="rdoSetVipBranchGroupY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSetVipBranchGroupN" runat="server" GroupName="rdoSetVipBranchGroup" Text="否" /></div>
    <table><tr id="trBranchQuery" runat="server"><td></td></tr></table>
    <div>会员门店查询限制：<asp:RadioButton ID="rdoBranchQueryY" runat="server" GroupName="rdoBranchQuery" Text="是" />
    <asp:RadioButton ID="rdoBranchQueryN" runat="server" GroupName="rdoBranchQuery" Text="否" /></div>
    <div>会员前台消费打印会员卡号：<asp:RadioButton ID="rdoVipNo" runat="server" GroupName="rdoVipNo_grp" Text="是" />
    <asp:RadioButton ID="rdoVipNo_2" runat="server" GroupName="rdoVipNo_grp" Text="否" /></div>
    <div>会员前台消费打印会员姓名：<asp:RadioButton ID="rdoVipName" runat="server" GroupName="rdoVipName_grp" Text="是" />
    <asp:RadioButton ID="rdoVipName_2" runat="server" GroupName="rdoVipName_grp" Text="否" /></div>
    <div>会员前台消费打印会员等级：<asp:RadioButton ID="rdoVipType" runat="server" GroupName="rdoVipType_grp" Text="是" />
    <asp:RadioButton ID="rdoVipType_2" runat="server" GroupName="rdoVipType_grp" Text="否" /></div>
    <div>会员前台消费打印本次积分：<asp:RadioButton ID="rdoVipCurPoints" runat="server" GroupName="rdoVipCurPoints_grp" Text="是" />
    <asp:RadioButton ID="rdoVipCurPoints_2" runat="server" GroupName="rdoVipCurPoints_grp" Text="否" /></div>
    <div>会员前台消费打印积分合计：<asp:RadioButton ID="rdoVipConsumePoints" runat="server" GroupName="rdoVipConsumePoints_grp" Text="是" />
    <asp:RadioButton ID="rdoVipConsumePoints_2" runat="server" GroupName="rdoVipConsumePoints_grp" Text="否" /></div>
    <div>重打印不打印储值余额和剩余积分：<asp:RadioButton ID="rdoVipReprint" runat="server" GroupName="rdoVipReprint_grp" Text="是" />
    <asp:RadioButton ID="rdoVipReprint_2" runat="server" GroupName="rdoVipReprint_grp" Text="否" /></div>
    <div>会员前台消费打印可用次数：<asp:RadioButton ID="rdoVipVipUseNum" runat="server" GroupName="rdoVipVipUseNum_grp" Text="是" />
    <asp:RadioButton ID="rdoVipVipUseNum_2" runat="server" GroupName="rdoVipVipUseNum_grp" Text="否" /></div>
    <div>会员前台消费打印有效期限：<asp:RadioButton ID="rdoVipValiadDate" runat="server" GroupName="rdoVipValiadDate_grp" Text="是" />
    <asp:RadioButton ID="rdoVipValiadDate_2" runat="server" GroupName="rdoVipValiadDate_grp" Text="否" /></div>
    <div>会员前台消费打印居住地址：<asp:RadioButton ID="rdoVipAddress" runat="server" GroupName="rdoVipAddress_grp" Text="是" />
    <asp:RadioButton ID="rdoVipAddress_2" runat="server" GroupName="rdoVipAddress_grp" Text="否" /></div>
    <div>会员前台消费打印详细地址：<asp:RadioButton ID="rdoVipDetailAddress" runat="server" GroupName="rdoVipDetailAddress_grp" Text="是" />
    <asp:RadioButton ID="rdoVipDetailAddress_2" runat="server" GroupName="rdoVipDetailAddress_grp" Text="否" /></div>
    <div>会员前台消费打印手机号码：<asp:RadioButton ID="rdoVipTel" runat="server" GroupName="rdoVipTel_grp" Text="是" />
    <asp:RadioButton ID="rdoVipTel_2" runat="server" GroupName="rdoVipTel_grp" Text="否" /></div>
    <div>会员寄存取货打印手机号：<asp:RadioButton ID="rdoPosDepositPrintMobileY" runat="server" GroupName="rdoPosDepositPrintMobile" Text="是" />
    <asp:RadioButton ID="rdoPosDepositPrintMobileN" runat="server" GroupName="rdoPosDepositPrintMobile" Text="否" /></div>
    <div>前台会员消费打印会员备注：<asp:RadioButton ID="rdoPosPrintVipMemo_Y" runat="server" GroupName="rdoPosPrintVipMemo_" Text="是" />
    <asp:RadioButton ID="rdoPosPrintVipMemo_N" runat="server" GroupName="rdoPosPrintVipMemo_" Text="否" /></div>
    <div>前台会员寄存打印剩余商品明细：<asp:RadioButton ID="rdoPosPrintVipJC_Y" runat="server" GroupName="rdoPosPrintVipJC_" Text="是" />
    <asp:RadioButton ID="rdoPosPrintVipJC_N" runat="server" GroupName="rdoPosPrintVipJC_" Text="否" /></div>
    <div>前台会员取货打印剩余商品明细：<asp:RadioButton ID="rdoPosPrintVipQH_Y" runat="server" GroupName="rdoPosPrintVipQH_" Text="是" />
    <asp:RadioButton ID="rdoPosPrintVipQH_N" runat="server" GroupName="rdoPosPrintVipQH_" Text="否" /></div>
    <div>前台会员寄存取货打印寄存及提取总数：<asp:RadioButton ID="rdoPosPrintPickSumY" runat="server" GroupName="rdoPosPrintPickSum" Text="是" />
    <asp:RadioButton ID="rdoPosPrintPickSumN" runat="server" GroupName="rdoPosPrintPickSum" Text="否" /></div>
    <div>前台会员寄存取货打印取货商品的寄存及提取总数：<asp:RadioButton ID="rdoPosPrintItemNoPickSumY" runat="server" GroupName="rdoPosPrintItemNoPickSum" Text="是" />
    <asp:RadioButton ID="rdoPosPrintItemNoPickSumN" runat="server" GroupName="rdoPosPrintItemNoPickSum" Text="否" /></div>
    <div>前台会员消费打印PLUS节省差价：<asp:RadioButton ID="rdoPosPrintPlusPrice_Y" runat="server" GroupName="rdoPosPrintPlusPrice_" Text="是" />
    <asp:RadioButton ID="rdoPosPrintPlusPrice_N" runat="server" GroupName="rdoPosPrintPlusPrice_" Text="否" /></div>
    <div>前台会员消费打印PLUS购买二维码：<asp:RadioButton ID="rdoPosPrintPlusQRCode_Y" runat="server" GroupName="rdoPosPrintPlusQRCode_" OnCheckedChanged="rdoPosPrintPlusQRCode_Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPosPrintPlusQRCode_N" runat="server" GroupName="rdoPosPrintPlusQRCode_" Text="否" /></div>
    <asp:CheckBox ID="ckbPrintPlus" runat="server" Text="不限制商品" />
    <div>前台预售套餐消费打印剩余金额：<asp:RadioButton ID="rdoPosPrintPresalePrice_Y" runat="server" GroupName="rdoPosPrintPresalePrice_" Text="是" />
    <asp:RadioButton ID="rdoPosPrintPresalePrice_N" runat="server" GroupName="rdoPosPrintPresalePrice_" Text="否" /></div>
    <div>自定义属性1：<asp:RadioButton ID="rdoPro1Y" runat="server" GroupName="rdoPro1" OnCheckedChanged="rdoPro1Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro1N" runat="server" GroupName="rdoPro1" OnCheckedChanged="rdoPro1N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性1名称：<asp:TextBox ID="txtTypeName1" runat="server" /></div>
    <div>自定义属性2：<asp:RadioButton ID="rdoPro2Y" runat="server" GroupName="rdoPro2" OnCheckedChanged="rdoPro2Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro2N" runat="server" GroupName="rdoPro2" OnCheckedChanged="rdoPro2N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性2名称：<asp:TextBox ID="txtTypeName2" runat="server" /></div>
    <div>自定义属性3：<asp:RadioButton ID="rdoPro3Y" runat="server" GroupName="rdoPro3" OnCheckedChanged="rdoPro3Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro3N" runat="server" GroupName="rdoPro3" OnCheckedChanged="rdoPro3N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性3名称：<asp:TextBox ID="txtTypeName3" runat="server" /></div>
    <div>自定义属性4：<asp:RadioButton ID="rdoPro4Y" runat="server" GroupName="rdoPro4" OnCheckedChanged="rdoPro4Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro4N" runat="server" GroupName="rdoPro4" OnCheckedChanged="rdoPro4N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性4名称：<asp:TextBox ID="txtTypeName4" runat="server" /></div>
    <div>自定义属性5：<asp:RadioButton ID="rdoPro5Y" runat="server" GroupName="rdoPro5" OnCheckedChanged="rdoPro5Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro5N" runat="server" GroupName="rdoPro5" OnCheckedChanged="rdoPro5N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性5名称：<asp:TextBox ID="txtTypeName5" runat="server" /></div>
    <div>自定义属性6：<asp:RadioButton ID="rdoPro6Y" runat="server" GroupName="rdoPro6" OnCheckedChanged="rdoPro6Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro6N" runat="server" GroupName="rdoPro6" OnCheckedChanged="rdoPro6N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性6名称：<asp:TextBox ID="txtTypeName6" runat="server" /></div>
    <div>自定义属性7：<asp:RadioButton ID="rdoPro7Y" runat="server" GroupName="rdoPro7" OnCheckedChanged="rdoPro7Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro7N" runat="server" GroupName="rdoPro7" OnCheckedChanged="rdoPro7N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性7名称：<asp:TextBox ID="txtTypeName7" runat="server" /></div>
    <div>自定义属性8：<asp:RadioButton ID="rdoPro8Y" runat="server" GroupName="rdoPro8" OnCheckedChanged="rdoPro8Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro8N" runat="server" GroupName="rdoPro8" OnCheckedChanged="rdoPro8N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性8名称：<asp:TextBox ID="txtTypeName8" runat="server" /></div>
    <div>自定义属性9：<asp:RadioButton ID="rdoPro9Y" runat="server" GroupName="rdoPro9" OnCheckedChanged="rdoPro9Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro9N" runat="server" GroupName="rdoPro9" OnCheckedChanged="rdoPro9N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性9名称：<asp:TextBox ID="txtTypeName9" runat="server" /></div>
    <div>自定义属性10：<asp:RadioButton ID="rdoPro10Y" runat="server" GroupName="rdoPro10" OnCheckedChanged="rdoPro10Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoPro10N" runat="server" GroupName="rdoPro10" OnCheckedChanged="rdoPro10N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>属性10名称：<asp:TextBox ID="txtTypeName10" runat="server" /></div>
    <div>自定义特殊日期1：<asp:RadioButton ID="rdoDate1Y" runat="server" GroupName="rdoDate1" OnCheckedChanged="rdoDate1Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoDate1N" runat="server" GroupName="rdoDate1" OnCheckedChanged="rdoDate1N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>特殊日期1名称：<asp:TextBox ID="txtDateName1" runat="server" /></div>
    <div>自定义特殊日期2：<asp:RadioButton ID="rdoDate2Y" runat="server" GroupName="rdoDate2" OnCheckedChanged="rdoDate2Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoDate2N" runat="server" GroupName="rdoDate2" OnCheckedChanged="rdoDate2N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>特殊日期2名称：<asp:TextBox ID="txtDateName2" runat="server" /></div>
    <div>自定义特殊日期3：<asp:RadioButton ID="rdoDate3Y" runat="server" GroupName="rdoDate3" OnCheckedChanged="rdoDate3Y_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoDate3N" runat="server" GroupName="rdoDate3" OnCheckedChanged="rdoDate3N_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>特殊日期3名称：<asp:TextBox ID="txtDateName3" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
</asp:Content>
