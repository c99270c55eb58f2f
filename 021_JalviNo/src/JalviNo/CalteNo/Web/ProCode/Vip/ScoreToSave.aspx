<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_ScoreToSave" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分转储值</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分转储值</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:Label ID="lbTip" runat="server"></asp:Label>
    <div>会员ID：<asp:TextBox ID="cardid" runat="server" /></div>
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="查询" />
    <asp:Button ID="btnConvert" runat="server" OnClick="btnConvert_Click" Text="积分转储值" />
    <div>本次使用积分：<asp:TextBox ID="use_accnum" runat="server" /></div>
    <div>可兑换储值金额：<asp:TextBox ID="res_amt" runat="server" /></div>
    <asp:TextBox ID="hidAcc2Amt" runat="server" Style="display: none" />
    <div>单号：<asp:TextBox ID="txtFlow_no" runat="server" /></div>
    <div>发卡门店：<asp:TextBox ID="txtBranch_no" runat="server" /></div>
    <div>会员ID：<asp:TextBox ID="txtCard_id" runat="server" /></div>
    <div id="vip_name_hiddenshow" style="display: none">姓名：<asp:TextBox ID="txtVip_name" runat="server" /></div>
    <div id="vip_name_show">姓名：<asp:TextBox ID="vip_name_hidden" runat="server" /></div>
    <div>会员等级：<asp:TextBox ID="txtCard_type" runat="server" /></div>
    <div>卡状态：<asp:TextBox ID="txtCard_status" runat="server" /></div>
    <div id="vip_tel_hiddenshow" style="display: none">电话：<asp:TextBox ID="txtVip_tel" runat="server" /></div>
    <div id="vip_tel_show">电话：<asp:TextBox ID="vip_tel_hidden" runat="server" /></div>
    <div>操作员：<asp:TextBox ID="txtOper_id" runat="server" /></div>
    <div>日期：<asp:TextBox ID="txtCon_date" runat="server" /></div>
    <div>当前积分：<asp:TextBox ID="txtRem_acc" runat="server" /></div>
    <div>储值余额：<asp:TextBox ID="txtRem_amt" runat="server" /></div>
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="未查询到有效会员" Style="display: none" />
<script type="text/javascript">
    /* Enter in 本次使用积分: the points are checked as 积分转储值 checks them (not empty, a number above zero, and with
       转储值按积分整数倍 on, a multiple of the rule's points), and 可兑换储值金额 is worked out by the exchange rules. */
    function CheckNumber(box) {
        var v = trim(box.value);
        if (v === '') {
            alert('本次使用积分不能为空，请重新输入！');
            box.focus();
            return false;
        }
        if (isNaN(Number(v)) || Number(v) <= 0) {
            alert('请输入正确的数值！');
            box.value = '';
            box.focus();
            return false;
        }
        if ('<%= VipToSavAmtByAccMultiple %>' === '1') {
            var tip = ProCode_VIP_ScoreToSave.SwitchByAccMultiple(v).value;
            if (tip) {
                alert(tip);
                box.focus();
                return false;
            }
        }
        var amt = ProCode_VIP_ScoreToSave.UpdateAcc2AmtProp(v).value;
        if (amt != null) document.getElementById('res_amt').value = amt;
        return false;
    }
</script>
</form>
</body>
</html>
