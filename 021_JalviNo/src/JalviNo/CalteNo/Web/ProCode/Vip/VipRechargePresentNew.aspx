<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargePresentNew" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>充值赠送方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>充值赠送方案</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <button type="button" id="btnInsert" runat="server" onclick="SavePlan(true)">新增</button>
    <button type="button" id="btnModify" runat="server" onclick="SavePlan(false)">修改</button>
    <button type="button" id="btnDelete" runat="server" onclick="DelPlan()">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnExit" runat="server" onclick="window.close()">关闭</button>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" AutoGenerateColumns="False" OnBind="gvVipRecharge_Bind" data-selbox="HFlowID" data-selcol="0">
        <Columns>
            <tc3:BoundFieldEx ColName="flow_id" DataField="flow_id" HeaderText="流水号" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
            <tc3:BoundFieldEx ColName="start_amt" DataField="start_amt" HeaderText="充值金额" />
            <tc3:BoundFieldEx ColName="end_amt" DataField="end_amt" HeaderText="充值金额上限" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="send_amt" DataField="send_amt" HeaderText="赠送金额" />
            <tc3:BoundFieldEx ColName="send_acc" DataField="send_acc" HeaderText="赠送积分" />
            <tc3:BoundFieldEx ColName="send_cnt" DataField="send_cnt" HeaderText="赠送次数" />
            <tc3:BoundFieldEx ColName="Send_Cert_code" DataField="Send_Cert_code" HeaderText="赠送礼券" />
            <tc3:BoundFieldEx ColName="Send_cert_cnt" DataField="Send_cert_cnt" HeaderText="礼券张数" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="HFlowID" runat="server" />
    <div>充值金额：<asp:TextBox ID="txtStartAmt" runat="server" /></div>
    <div>充值金额上限：<asp:TextBox ID="txtEndAmt" runat="server" /></div>
    <div>赠送金额：<asp:TextBox ID="txtSendAmt" runat="server" /></div>
    <div>开始日期：<asp:TextBox ID="txtBeginDate" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtEndDate" runat="server" /></div>
    <div>赠送积分：<input type="text" id="txtSendAcc" runat="server" /></div>
    <div id="flCnt" runat="server">赠送次数：</div>
    <input type="text" id="txtSendCnt" runat="server" />
    <div>适用门店：<uc:UCBaseCode ID="txtBranchList" runat="server" UCBaseType="Branch" /></div>
    <div>赠送礼券：<uc:UCBaseCode ID="txtGiftCert" runat="server" /></div>
    <div>礼券面额：<input type="text" id="txtCertAmt" runat="server" /></div>
    <div>每次赠送张数：<input type="text" id="txtSendGift" runat="server" /></div>
    <div>赠送次数：<input type="text" id="txtSendGiftCnt" runat="server" /></div>
<script type="text/javascript">
    /* 新增 / 修改: the form's plan through the page's AddRecharegBranch / UpRecharegBranch (修改: the row chosen, HFlowID);
       删除: the chosen row's through DelRechareg. The answer shows, then the list is queried again. */
    function _v(id) { var e = _el(id); return e ? trim(e.value) : ''; }
    function _done(r, ok) {
        alert(r.value === '0' ? ok : (r.value || (r.error && r.error.Message) || '保存失败！'));
        if (r.value === '0') _el('btnGetData').click();
    }
    function SavePlan(add) {
        if (!add && !_v('HFlowID')) { alert('请先选择一行！'); return; }
        var p = ProCode_Vip_VipRechargePresentNew, a = [_v('txtStartAmt'), _v('txtEndAmt'), _v('txtBeginDate'), _v('txtEndDate'), _v('txtSendAmt')],
            b = [_v('txtBranchList_txtNO'), _v('txtSendAcc'), _v('txtSendCnt'), _v('txtGiftCert_txtNO'), _v('txtSendGift'), _v('txtSendGiftCnt'), _v('txtCertAmt'), ''];
        _done(add ? p.AddRecharegBranch.apply(null, a.concat(b)) : p.UpRecharegBranch.apply(null, a.concat([_v('HFlowID')], b)), add ? '新增成功！' : '修改成功！');
    }
    function DelPlan() {
        if (!_v('HFlowID')) { alert('请先选择一行！'); return; }
        _done(ProCode_Vip_VipRechargePresentNew.DelRechareg(_v('HFlowID')), '删除成功！');
    }
    /* A row's click (data-selbox puts its flow_id in HFlowID) shows that plan (GetRechareg) in the form. */
    document.addEventListener('click', function (ev) {
        var grid = _el('gvVipRecharge');
        if (!grid || !grid.contains(ev.target) || !_v('HFlowID')) return;
        var r = ProCode_Vip_VipRechargePresentNew.GetRechareg(_v('HFlowID')).value, g = null;
        if (r === '-100') { alert('分店无权限修改该充值优惠!'); return; }
        try { g = new Function('return ' + r)(); } catch (e) { }
        if (!g) return;
        var set = { txtStartAmt: g.start_amt, txtEndAmt: g.end_amt, txtBeginDate: g.begin_date, txtEndDate: g.end_date, txtSendAmt: g.send_amt,
            txtSendAcc: g.send_acc, txtSendCnt: g.send_cnt, txtBranchList_txtNO: g.branch_no, txtBranchList_txtName: g.branch_name,
            txtBranchList_txtShow: '[' + g.branch_no + ']' + g.branch_name, txtGiftCert_txtNO: g.Send_Cert_code, txtGiftCert_txtName: g.Send_Cert_Name,
            txtGiftCert_txtShow: g.Send_Cert_code ? '[' + g.Send_Cert_code + ']' + g.Send_Cert_Name : '', txtCertAmt: g.Send_Cert_Amt,
            txtSendGift: g.Send_cert_perqty, txtSendGiftCnt: g.Send_cert_cnt };
        for (var id in set) if (_el(id)) _el(id).value = set[id];
    });
</script>
</form>
</body>
</html>
