<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_ValueCardRecharge" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>储值充值</title></head>
<body>
<form id="form1" runat="server">
    <h3>储值充值</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <div>会员ID：<asp:TextBox ID="cardid" runat="server" />
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="查询" />
    <asp:Button ID="btnCrtVip" runat="server" Text="新建会员" />
    </div>
    <asp:Button ID="btnZero" runat="server" Style="display: none" OnClick="btnZero_Click" Text="未查询到有效会员" />
    <div>充值金额：<asp:TextBox ID="recharge_amt" runat="server" OnTextChanged="recharge_amt_TextChanged" AutoPostBack="True" /></div>
    <div>实付金额：<asp:TextBox ID="pay_amt" runat="server" /></div>
    <div>付款方式：<asp:DropDownList ID="ddlPayType" runat="server" /></div>
    <div>营业员：<uc:UCBaseCode ID="txtSaleman" runat="server" UCBaseType="Saleman" /></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="充值" />
    <asp:Button ID="btnPosCardPrint" runat="server" Style="display: none" OnClick="btnPosCardPrint_Click" Text="打印充值凭证" />
    <div>
    <asp:Button ID="btnPresent" runat="server" Text="优惠赠送" />
    <asp:Button ID="btnVipInfo" runat="server" Text="会员信息" />
    <asp:Button ID="btnSpec" runat="server" Text="专项储值" />
    <asp:Button ID="btnSpecSend" runat="server" Text="赠送专项" />
    </div>
    <div id="divBlocks">
    <div id="divBlock1">
    <asp:Button ID="btnSelectPlan" runat="server" OnClick="btnSelectPlan_Click" Text="选择方案" />
    <div>赠送金额：<asp:TextBox ID="txtSendAmt" runat="server" /></div>
    <div>优惠说明：<asp:TextBox ID="txtYhMemo" runat="server" /></div>
    <asp:Button ID="btnSelectType" runat="server" Style="display: none" OnClick="btnSelectType_Click" Text="选择方案" />
    <asp:HiddenField ID="txtSendAcc" runat="server" />
    <asp:HiddenField ID="txtSendCert" runat="server" />
    <asp:HiddenField ID="txtSendCertAmt" runat="server" />
    <asp:HiddenField ID="txtSendCertBag" runat="server" />
    <asp:HiddenField ID="txtSendCertBagCnt" runat="server" />
    <asp:HiddenField ID="txtSendCertBagQty" runat="server" />
    <asp:HiddenField ID="txtSendCertCnt" runat="server" />
    <asp:HiddenField ID="txtSendCertQty" runat="server" />
    <asp:HiddenField ID="txtSendCnt" runat="server" />
    <asp:HiddenField ID="txtSendItems" runat="server" />
    <asp:HiddenField ID="txtSendJc" runat="server" />
    <asp:HiddenField ID="txtSendPlus" runat="server" />
    <asp:HiddenField ID="txtIgnoreCertBagValidate" runat="server" />
    <asp:HiddenField ID="txtIgnoreCertValidate" runat="server" />
    </div>
    <div id="divBlock2" style="display: none">
    <div>会员ID：<asp:TextBox ID="card_id" runat="server" /></div>
    <div>会员卡号：<asp:TextBox ID="card_no" runat="server" /></div>
    <div>会员等级：<asp:TextBox ID="card_type" runat="server" /></div>
    <div id="vip_name_hiddenshow" style="display: none">姓名：<asp:TextBox ID="vip_name" runat="server" /></div>
    <div id="vip_name_show">姓名：<asp:TextBox ID="vip_name_hidden" runat="server" /></div>
    <div id="vip_tel_hiddenshow" style="display: none">电话：<asp:TextBox ID="vip_tel" runat="server" /></div>
    <div id="vip_tel_show">电话：<asp:TextBox ID="vip_tel_hidden" runat="server" /></div>
    <div id="mobile_hiddenshow" style="display: none">手机：<asp:TextBox ID="mobile" runat="server" /></div>
    <div id="mobile_show">手机：<asp:TextBox ID="mobile_hidden" runat="server" /></div>
    <div>卡状态：<asp:TextBox ID="card_status" runat="server" /></div>
    <div>限用次数：<asp:TextBox ID="use_num" runat="server" /></div>
    <div>储值余额：<asp:TextBox ID="residual_amt" runat="server" /></div>
    <div>当前积分：<asp:TextBox ID="now_acc_num" runat="server" /></div>
    <asp:HiddenField ID="txtAccFlag" runat="server" />
    <asp:HiddenField ID="txtvip_type" runat="server" />
    </div>
    <div id="divBlock3" style="display: none">
    <asp:CheckBox ID="chkIsSpecial" runat="server" Text="专项储值" OnCheckedChanged="chkIsSpecial_CheckedChanged" AutoPostBack="True" />
    <div>专项储值项目：<asp:DropDownList ID="ddlSaleItems" runat="server" OnSelectedIndexChanged="ddlSaleItems_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="C" Text="类别" /><asp:ListItem Value="B" Text="品牌" /><asp:ListItem Value="I" Text="商品" /><asp:ListItem Value="J" Text="计次" /><asp:ListItem Value="S" Text="门店" /></asp:DropDownList></div>
    <div>类别：<uc:UCBaseCode ID="txtClass" runat="server" UCBaseType="ItemCls" /></div>
    <div>品牌：<uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" /></div>
    <div>商品：<uc:UCBaseCode ID="txtItem" runat="server" UCBaseType="ItemNo" /></div>
    <div>计次：<uc:UCBaseCode ID="txtJici" runat="server" /></div>
    <div>门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>付款比例：<asp:TextBox ID="txtPayRate" runat="server" /></div>
    <asp:Button ID="btnAddSpec" runat="server" OnClick="btnAddSpec_Click" Text="添加" />
    <asp:Button ID="btnDelSpec" runat="server" OnClick="btnDelSpec_Click" Text="删除" />
    <asp:Button ID="btnSelectSpec" runat="server" OnClick="btnSelectSpec_Click" Text="选择方案" />
    <asp:CheckBox ID="chkLimitDate" runat="server" Text="限制使用日期" OnCheckedChanged="chkLimitDate_CheckedChanged" AutoPostBack="True" />
    <div>开始日期：<asp:TextBox ID="txtLimitBeginDate" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtLimitEndDate" runat="server" /></div>
    <tc3:GridViewEx ID="gvSpec" runat="server" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvSpec_CellEdit" data-selbox="hidDelTypeNo" data-selkey="{1}|{4}">
        <Columns>
            <tc3:BoundFieldEx ColName="check_flag_desc" DataField="check_flag_desc" HeaderText="专项类型" />
            <tc3:BoundFieldEx ColName="check_item_no" DataField="check_item_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="check_item_name" DataField="check_item_name" HeaderText="名称" />
            <tc3:EditCellField ColName="pay_rate" DataField="pay_rate" HeaderText="付款比例" />
            <tc3:TemplateFieldEx ColName="check_flag"><ItemTemplate><span style="display: none"><%# Eval("check_flag") %></span></ItemTemplate></tc3:TemplateFieldEx>
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnSelectTypeSpec" runat="server" Style="display: none" OnClick="btnSelectTypeSpec_Click" Text="选择方案" />
    <asp:HiddenField ID="txtSendCntSpec" runat="server" />
    </div>
    <div id="divBlock4" style="display: none">
    <asp:CheckBox ID="chkIsSpecialSend" runat="server" Text="赠送专项" OnCheckedChanged="chkIsSpecialSend_CheckedChanged" AutoPostBack="True" />
    <div>专项储值项目：<asp:DropDownList ID="ddlSaleItemsSend" runat="server" OnSelectedIndexChanged="ddlSaleItemsSend_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="C" Text="类别" /><asp:ListItem Value="B" Text="品牌" /><asp:ListItem Value="I" Text="商品" /><asp:ListItem Value="J" Text="计次" /><asp:ListItem Value="S" Text="门店" /></asp:DropDownList></div>
    <div>类别：<uc:UCBaseCode ID="txtClassSend" runat="server" UCBaseType="ItemCls" /></div>
    <div>品牌：<uc:UCBaseCode ID="txtBrandSend" runat="server" UCBaseType="TrandMark" /></div>
    <div>商品：<uc:UCBaseCode ID="txtItemSend" runat="server" UCBaseType="ItemNo" /></div>
    <div>计次：<uc:UCBaseCode ID="txtJiciSend" runat="server" /></div>
    <div>门店：<uc:UCBaseCode ID="txtBranchSend" runat="server" UCBaseType="Branch" /></div>
    <div>付款比例：<asp:TextBox ID="txtPayRateSend" runat="server" /></div>
    <div>赠送金额：<asp:TextBox ID="txtSendAmtSpec" runat="server" /></div>
    <asp:Button ID="btnAddSpecSend" runat="server" OnClick="btnAddSpecSend_Click" Text="添加" />
    <asp:Button ID="btnDelSpecSend" runat="server" OnClick="btnDelSpecSend_Click" Text="删除" />
    <asp:Button ID="btnSelectSpecSend" runat="server" Text="选择方案" OnClientClick="PopWindow('VipRechargeSpec.aspx?type=1&HidButtonID=btnSelectTypeSpecSend', 'dialogHeight=530px;dialogWidth=700px;title=专项储值方案选择', 'hidSelectPlanNoSend'); return false;" />
    <asp:CheckBox ID="chkLimitDateSend" runat="server" Text="限制使用日期" OnCheckedChanged="chkLimitDateSend_CheckedChanged" AutoPostBack="True" />
    <div>开始日期：<asp:TextBox ID="txtLimitBeginDateSend" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtLimitEndDateSend" runat="server" /></div>
    <tc3:GridViewEx ID="gvSpecSend" runat="server" AutoGenerateColumns="False" data-selbox="hidDelTypeNoSend" data-selkey="{1}|{4}">
        <Columns>
            <tc3:BoundFieldEx ColName="check_flag_desc" DataField="check_flag_desc" HeaderText="专项类型" />
            <tc3:BoundFieldEx ColName="check_item_no" DataField="check_item_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="check_item_name" DataField="check_item_name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="pay_rate" DataField="pay_rate" HeaderText="付款比例" />
            <tc3:TemplateFieldEx ColName="check_flag"><ItemTemplate><span style="display: none"><%# Eval("check_flag") %></span></ItemTemplate></tc3:TemplateFieldEx>
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnSelectTypeSpecSend" runat="server" Style="display: none" OnClick="btnSelectTypeSpecSend_Click" Text="选择方案" />
    </div>
    </div>
    <asp:TextBox ID="hidDelTypeNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDelTypeNoSend" runat="server" Style="display: none" />
    <asp:TextBox ID="hidFlowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPrintModel" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectFlowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectPlanName" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectPlanNameSend" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectPlanNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectPlanNoSend" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTradeNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidVipMakeBranch" runat="server" Style="display: none" />
    <asp:TextBox ID="hideCardType" runat="server" Style="display: none" />
    <asp:Button ID="hidPayBack" runat="server" Style="display: none" OnClick="hidPayBack_Click" Text="刷新" />
<script type="text/javascript">
    /* 新建会员: with a 微店 shop set (1) the store's member QR code (店内会员二维码, saved under Photo/wxdQrCode) is shown
       for the customer to scan; without one (0) the user is told. The button does not post. */
    function ShowWxdQrCode(hasWxdShop) {
        if (hasWxdShop != 1) {
            alert('未设置微店，不能显示店内会员二维码！');
            return false;
        }
        OpenInsertWindow3('店内会员二维码', '../../Photo/wxdQrCode/SysWxdVipQrCodeFile.jpg', 320, 320);
        return false;
    }
</script>
</form>
</body>
</html>
