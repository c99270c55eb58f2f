<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="储值设置" Inherits="ProCode_Vip_SaveCardSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>储值设置</h3>
<div id="divQuery">
    <asp:TextBox ID="hidNO1" runat="server" Style="display: none" />
    <div>积分兑换储值：<asp:RadioButton ID="rdo1" runat="server" GroupName="rdo1_grp" Text="是" />
    <asp:RadioButton ID="rdo1_2" runat="server" GroupName="rdo1_grp" Text="否" /></div>
    <div>储值赠送额每次储值计算是否按累计额：<asp:RadioButton ID="rdoSaveAmtEqualY" runat="server" GroupName="rdoSaveAmtEqual" Text="是" />
    <asp:RadioButton ID="rdoSaveAmtEqualN" runat="server" GroupName="rdoSaveAmtEqual" Text="否" /></div>
    <asp:RadioButton ID="rdoVip2SavAmtByAccMultipleOn" runat="server" Text="是" />
    <asp:RadioButton ID="rdoVip2SavAmtByAccMultipleOff" runat="server" Text="否" />
    <div>积分：<asp:TextBox ID="txtScore" runat="server" /></div>
    <div>储值：<asp:TextBox ID="txtSavValue" runat="server" /></div>
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="新增" OnClientClick="if (ProCode_Vip_SaveCardSetting.IsExistVipAcc(trim(_el('txtScore').value)).value) { alert('添加失败！该积分档已存在列表中！'); return false; }" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="删除" />
    <div id="mydiv1" runat="server"></div>
    <div id="divGv1"><tc3:GridViewEx ID="gv1" runat="server" AutoGenerateColumns="False" data-selbox="hidNO1" data-selcol="0">
        <Columns>
            <tc3:BoundFieldEx ColName="flow_id" DataField="flow_id" HeaderText="流水号" />
            <tc3:BoundFieldEx ColName="vip_acc" DataField="vip_acc" HeaderText="积分" />
            <tc3:BoundFieldEx ColName="vip_amt" DataField="vip_amt" HeaderText="储值" />
        </Columns>
    </tc3:GridViewEx></div>
    <div>检查储值卡储值最高限制：<asp:TextBox ID="txtSavLimitAmt" runat="server" /></div>
    <div>总部储值卡充值加盟店授权低于金额提醒：<asp:TextBox ID="txtSavingGrantAmt" runat="server" Enabled="false" /></div>
    <div>储值卡余额上限：<asp:TextBox ID="txtVipSaveTopLimit" runat="server" /></div>
    <div>检查储值卡储值最高限制：<asp:TextBox ID="txtVipSaveAmtTopLimit" runat="server" /></div>
    <div>检查储值卡最低消费金额：<asp:TextBox ID="txtVipLowerAmtLimit" runat="server" /></div>
    <div>检查储值卡最高金额比例限制：<asp:TextBox ID="txtVipRatioAmtTopLimit" runat="server" /></div>
    <div>储值卡退还现金直接在退货时执行：<asp:RadioButton ID="rdoCardTKZFY" runat="server" GroupName="rdoCardTKZF" Text="是" />
    <asp:RadioButton ID="rdoCardTKZFN" runat="server" GroupName="rdoCardTKZF" Text="否" /></div>
    <div>检查储值卡每日限额金额：<asp:TextBox ID="txtDayLimit" runat="server" /></div>
    <div>检查储值卡每月限额金额：<asp:TextBox ID="txtMonthLimit" runat="server" /></div>
    <div>储值返利每次操作信息累积到储值数据的份数：<asp:TextBox ID="txtReBateNum" runat="server" /></div>
    <div>可以修改赠送的特价金额：<asp:RadioButton ID="rdoModifyPresentSpecY" runat="server" GroupName="rdoModifyPresentSpec" Text="是" />
    <asp:RadioButton ID="rdoModifyPresentSpecN" runat="server" GroupName="rdoModifyPresentSpec" Text="否" /></div>
    <div>储值卡特价支付：<asp:RadioButton ID="rdoSpecPayY" runat="server" GroupName="rdoSpecPay" Text="是" />
    <asp:RadioButton ID="rdoSpecPayN" runat="server" GroupName="rdoSpecPay" Text="否" /></div>
    <table><tr id="Discount" runat="server"><td></td></tr></table>
    <div>积分折抵提示：<asp:RadioButton ID="rdoDiscountY" runat="server" GroupName="rdoDiscount" OnCheckedChanged="rdoDiscountY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoDiscountN" runat="server" GroupName="rdoDiscount" OnCheckedChanged="rdoDiscountN_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <table><tr id="DiscountTips" runat="server"><td></td></tr></table>
    <div>提示方式：<asp:RadioButton ID="rdoDisTips1" runat="server" GroupName="rdoDisTips" Text="提示积分折抵" />
    <asp:RadioButton ID="rdoDisTips2" runat="server" GroupName="rdoDisTips" Text="提示优惠折算过多" /></div>
    <div>会员储值折扣控制：<asp:RadioButton ID="rdoVipSavBranch" runat="server" GroupName="rdoVipSavBranch_grp" Text="是" />
    <asp:RadioButton ID="rdoVipSavBranch_2" runat="server" GroupName="rdoVipSavBranch_grp" Text="否" /></div>
    <div>储值小票打印流水单号：<asp:RadioButton ID="rdo2" runat="server" GroupName="rdo2_grp" Text="是" />
    <asp:RadioButton ID="rdo2_2" runat="server" GroupName="rdo2_grp" Text="否" /></div>
    <div>储值小票打印店面名称：<asp:RadioButton ID="rdo3" runat="server" GroupName="rdo3_grp" Text="是" />
    <asp:RadioButton ID="rdo3_2" runat="server" GroupName="rdo3_grp" Text="否" /></div>
    <div>POS储值卡充值小票是否打印储值金额：<asp:RadioButton ID="rdoPosSavPrnAmtY" runat="server" GroupName="rdoPosSavPrnAmt" Text="是" />
    <asp:RadioButton ID="rdoPosSavPrnAmtN" runat="server" GroupName="rdoPosSavPrnAmt" Text="否" /></div>
    <div>专项储值充值小票打印储值金额：<asp:RadioButton ID="rdoPosSpecSavPrnAmtY" runat="server" GroupName="rdoPosSpecSavPrnAmt" Text="是" />
    <asp:RadioButton ID="rdoPosSpecSavPrnAmtN" runat="server" GroupName="rdoPosSpecSavPrnAmt" Text="否" /></div>
    <div>前台储值卡充值打印小票份数：<asp:TextBox ID="txtSavPrintNum" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="window.close(); return false;" />
</div>
</asp:Content>
