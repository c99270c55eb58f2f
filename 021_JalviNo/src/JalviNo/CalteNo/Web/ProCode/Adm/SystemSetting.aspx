<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="系统参数" Inherits="ProCode_Adm_SystemSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>系统参数</h3>
    <div>产品业态：<asp:DropDownList ID="ddlbussnise_type" runat="server">
        <asp:ListItem Value="0" Text="母婴" />
        <asp:ListItem Value="1" Text="商超" />
        <asp:ListItem Value="2" Text="美业" />
    </asp:DropDownList></div>
    <div>是否启用会员平台在线机制：<asp:RadioButton ID="rdoEvmetorOnlineY" runat="server" GroupName="rdoEvmetorOnline" Text="启用" />
    <asp:RadioButton ID="rdoEvmetorOnlineN" runat="server" GroupName="rdoEvmetorOnline" Text="不启用" /></div>
    <div>超级管理员不显示消息提醒：<asp:RadioButton ID="rdoAdmNoMsgY" runat="server" GroupName="rdoAdmNoMsg" Text="启用" />
    <asp:RadioButton ID="rdoAdmNoMsgN" runat="server" GroupName="rdoAdmNoMsg" Text="不启用" /></div>
    <div>超级管理员不显示未审核单据提醒：<asp:RadioButton ID="rdoAdmNoSheetY" runat="server" GroupName="rdoAdmNoSheet" Text="启用" />
    <asp:RadioButton ID="rdoAdmNoSheetN" runat="server" GroupName="rdoAdmNoSheet" Text="不启用" /></div>
    <div>价格权限/数据权限：<asp:RadioButton ID="rdoGrantY" runat="server" GroupName="rdoGrant" Text="启用" />
    <asp:RadioButton ID="rdoGrantN" runat="server" GroupName="rdoGrant" Text="不启用" /></div>
    <div>商品批次管理：<asp:RadioButton ID="rdoBatchY" runat="server" GroupName="rdoBatch" Text="启用" />
    <asp:RadioButton ID="rdoBatchN" runat="server" GroupName="rdoBatch" Text="不启用" /></div>
    <div>单据批次默认为最初的有效批次号：<asp:RadioButton ID="rdoSheetFirstValibaleBatchY" runat="server" GroupName="rdoSheetFirstValibaleBatch" Text="是" />
    <asp:RadioButton ID="rdoSheetFirstValibaleBatchN" runat="server" GroupName="rdoSheetFirstValibaleBatch" Text="否" /></div>
    <div>非批次商品允许录入日期：<asp:RadioButton ID="rdoNoBatchInputDateY" runat="server" GroupName="rdoNoBatchInputDate" Text="启用" />
    <asp:RadioButton ID="rdoNoBatchInputDateN" runat="server" GroupName="rdoNoBatchInputDate" Text="不启用" /></div>
    <div>品牌一级六位：<asp:RadioButton ID="rdoBrandNoY" runat="server" GroupName="rdoBrandNo" Text="启用" />
    <asp:RadioButton ID="rdoBrandNoN" runat="server" GroupName="rdoBrandNo" Text="不启用" /></div>
    <div>月结提示：<asp:RadioButton ID="rdoMonthSettleY" runat="server" GroupName="rdoMonthSettle" Text="是" />
    <asp:RadioButton ID="rdoMonthSettleN" runat="server" GroupName="rdoMonthSettle" Text="否" /></div>
    <div>供应商结算先对账后结算模式：<asp:RadioButton ID="rdoDPY" runat="server" GroupName="rdoDP" Text="启用" />
    <asp:RadioButton ID="rdoDPN" runat="server" GroupName="rdoDP" Text="不启用" /></div>
    <div>客户结算先对账后结算模式：<asp:RadioButton ID="rdoCDY" runat="server" GroupName="rdoCD" Text="启用" />
    <asp:RadioButton ID="rdoCDN" runat="server" GroupName="rdoCD" Text="不启用" /></div>
    <table><tr id="OpenSizeColor" runat="server"><td></td></tr></table>
    <div>是否启用花色尺码：<asp:RadioButton ID="rdoOpenSizeColorY" runat="server" GroupName="rdoOpenSizeColor" Text="启用" />
    <asp:RadioButton ID="rdoOpenSizeColorN" runat="server" GroupName="rdoOpenSizeColor" Text="不启用" /></div>
    <div>年份季节设置：<asp:RadioButton ID="rdoFeatureYearSeasonY" runat="server" GroupName="rdoFeatureYearSeason" Text="是" />
    <asp:RadioButton ID="rdoFeatureYearSeasonN" runat="server" GroupName="rdoFeatureYearSeason" Text="否" /></div>
    <div>加盟总部营业员独立管理：<asp:RadioButton ID="rdoSaleManManageY" runat="server" GroupName="rdoSaleManManage" Text="是" />
    <asp:RadioButton ID="rdoSaleManManageN" runat="server" GroupName="rdoSaleManManage" Text="否" /></div>
    <div>加盟总部及下属自营店数据互查：<asp:RadioButton ID="rdoJMZBHCY" runat="server" GroupName="rdoJMZBHC" Text="是" />
    <asp:RadioButton ID="rdoJMZBHCN" runat="server" GroupName="rdoJMZBHC" Text="否" /></div>
    <div>单据查询默认日期跨度(天)：<asp:TextBox ID="txtSheetDate" runat="server" /></div>
    <div>报表查询默认日期跨度(天)：<asp:TextBox ID="txtReportDate" runat="server" /></div>
    <div>商品选择窗口行数设置：<asp:TextBox ID="txtPageSize" runat="server" /></div>
    <div>单据商品选择精确匹配：<asp:RadioButton ID="rdoItemExactMatchY" runat="server" GroupName="rdoItemExactMatch" Text="是" />
    <asp:RadioButton ID="rdoItemExactMatchN" runat="server" GroupName="rdoItemExactMatch" Text="否" /></div>
    <asp:CheckBox ID="cbxShowItemNo" runat="server" Text="显示商品编码" />
    <div>商品编码显示宽度：<asp:TextBox ID="txtWidthItemNo" runat="server" /></div>
    <asp:CheckBox ID="cbxShowItemSubNo" runat="server" Text="显示自编码" />
    <div>自编码显示宽度：<asp:TextBox ID="txtWidthItemSubNo" runat="server" /></div>
    <asp:CheckBox ID="cbxShowItemName" runat="server" Text="显示商品名称" />
    <div>商品名称显示宽度：<asp:TextBox ID="txtWidthItemName" runat="server" /></div>
    <asp:CheckBox ID="cbxShowItemSize" runat="server" Text="显示规格" />
    <div>规格显示宽度：<asp:TextBox ID="txtWidthItemSize" runat="server" /></div>
    <div>用户登录后台允许踢出其他相同用户：<asp:RadioButton ID="rdoForceLoginY" runat="server" GroupName="rdoForceLogin" Text="是" />
    <asp:RadioButton ID="rdoForceLoginN" runat="server" GroupName="rdoForceLogin" Text="否" /></div>
    <div>用户登录前台允许踢出其他相同用户：<asp:RadioButton ID="rdoForcePosLoginY" runat="server" GroupName="rdoForcePosLogin" Text="是" />
    <asp:RadioButton ID="rdoForcePosLoginN" runat="server" GroupName="rdoForcePosLogin" Text="否" /></div>
    <div>移动管家可操作及查看：<asp:RadioButton ID="rdoMobleIsBillY" runat="server" GroupName="rdoMobleIsBill" Text="启用" />
    <asp:RadioButton ID="rdoMobleIsBillN" runat="server" GroupName="rdoMobleIsBill" Text="不启用" /></div>
    <div>移动管家单据支持箱数操作：<asp:RadioButton ID="rdoMobleIsSpecY" runat="server" GroupName="rdoMobleIsSpec" Text="启用" />
    <asp:RadioButton ID="rdoMobleIsSpecN" runat="server" GroupName="rdoMobleIsSpec" Text="不启用" /></div>
    <div>服务费管理功能：<asp:RadioButton ID="rdoServiceFeeY" runat="server" GroupName="rdoServiceFee" Text="启用" />
    <asp:RadioButton ID="rdoServiceFeeN" runat="server" GroupName="rdoServiceFee" Text="不启用" /></div>
    <div>报表使用同步方式导出：<asp:RadioButton ID="rdoRptExportSyncY" runat="server" GroupName="rdoRptExportSync" Text="启用" />
    <asp:RadioButton ID="rdoRptExportSyncN" runat="server" GroupName="rdoRptExportSync" Text="不启用" /></div>
    <div>门店使用异步方式创建：<asp:RadioButton ID="rdoCreateBranchAyncY" runat="server" GroupName="rdoCreateBranchAync" Text="启用" />
    <asp:RadioButton ID="rdoCreateBranchAyncN" runat="server" GroupName="rdoCreateBranchAync" Text="不启用" /></div>
    <div>代销结算模式：<asp:RadioButton ID="rdoDXMode1" runat="server" GroupName="rdoDXMode" Text="按先进先出批次结算" />
    <asp:RadioButton ID="rdoDXMode2" runat="server" GroupName="rdoDXMode" Text="按销售结算" />
    <asp:RadioButton ID="rdoDXMode3" runat="server" GroupName="rdoDXMode" Text="按手选批次和销售结算" /></div>
    <div>开启前台数据重传：<asp:RadioButton ID="rdoDateUploadY" runat="server" GroupName="rdoDateUpload" Text="启用" />
    <asp:RadioButton ID="rdoDateUploadN" runat="server" GroupName="rdoDateUpload" Text="不启用" /></div>
    <div>支付宝版本：<asp:RadioButton ID="rdoZfb1" runat="server" GroupName="rdoZfb" OnCheckedChanged="rdoZfb1_CheckedChanged" AutoPostBack="True" Text="1.0" />
    <asp:RadioButton ID="rdoZfb2" runat="server" GroupName="rdoZfb" Text="2.0" /></div>
    <asp:CheckBox ID="UseAliPayAuthorization" runat="server" Text="是否使用支付宝授权" />
    <div>支付宝合作者身份ID：<asp:TextBox ID="txtPartnerID" runat="server" /></div>
    <div>支付宝密钥：<asp:TextBox ID="txtMD5KEY" runat="server" /></div>
    <div>开发者ID：<asp:TextBox ID="txtAppID" runat="server" /></div>
    <div>商户私钥：<asp:TextBox ID="txtPrivateKey" runat="server" /></div>
    <div>支付宝公钥：<asp:TextBox ID="txtPublicKey" runat="server" /></div>
    <div>优惠模式：<asp:DropDownList ID="ddlDisMode" runat="server" /></div>
    <input type="button" id="btnSetBranch" runat="server" value="设置" />
    <div>微信公众号：<asp:TextBox ID="txtWGZH" runat="server" /></div>
    <div>商户号：<asp:TextBox ID="txtWSHH" runat="server" /></div>
    <div>子商户号：<asp:TextBox ID="txtWZSHH" runat="server" /></div>
    <div>支付API密钥：<asp:TextBox ID="txtWAPI" runat="server" /></div>
    <div>服务器地址：<asp:TextBox ID="txtWAddr" runat="server" /></div>
    <div>系统月结时间设置(日)：<asp:TextBox ID="txtDay" runat="server" /></div>
    <table><tr id="trWeekType" runat="server"><td></td></tr></table>
    <div>周结周期：<asp:DropDownList ID="ddlWeekType" runat="server" /></div>
    <div>格式设置：<asp:DropDownList ID="ddlDateFormt" runat="server" /></div>
    <div>价格格式：<asp:DropDownList ID="ddlPriceFormt" runat="server" /></div>
    <div>金额格式：<asp:DropDownList ID="ddlMoneyFormt" runat="server" /></div>
    <div>数量格式：<asp:DropDownList ID="ddlNumFormt" runat="server" /></div>
    <div>比率格式：<asp:DropDownList ID="ddlRateFormt" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
