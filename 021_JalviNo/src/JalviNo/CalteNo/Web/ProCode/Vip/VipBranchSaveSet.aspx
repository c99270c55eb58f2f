<%@ Page MasterPageFile="~/MasterPage.master" Title="门店储值设置" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipBranchSaveSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>门店储值设置</h3>
    <button type="button" id="btnInsert" runat="server" onclick="SaveGrant(true)">新增</button>
    <button type="button" id="btnModify" runat="server" onclick="SaveGrant(false)">修改</button>
    <button type="button" id="btnDelete" runat="server" onclick="DelGrant()">删除</button>
    <button type="button" id="btnExit" runat="server" onclick="window.close()">关闭</button>
    <asp:Image ID="Image8" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" AutoGenerateColumns="False" OnBind="gvVipRecharge_Bind" data-selbox="HFlowID" data-selcol="0">
        <Columns>
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="分店机构" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
            <tc3:TemplateFieldEx ColName="grant_type" HeaderText="授权方式"><ItemTemplate><%# ddlGrantType.Items.FindByValue(Convert.ToString(Eval("grant_type")).Trim()) %></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="grant_amt" DataField="grant_amt" HeaderText="授权金额" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="HFlowID" runat="server" />
    <div>分店机构：<uc:UCBaseCode ID="txtBranchList" runat="server" UCBaseType="Branch" /></div>
    <div>授权金额：<asp:TextBox ID="txtEndAmt" runat="server" /></div>
    <div>开始日期：<asp:TextBox ID="txtBeginDate" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtEndDate" runat="server" /></div>
    <div>授权方式：<asp:DropDownList ID="ddlGrantType" runat="server"><asp:ListItem Value="y">按年</asp:ListItem><asp:ListItem Value="s">按季度</asp:ListItem><asp:ListItem Value="m">按月</asp:ListItem></asp:DropDownList></div>
<script type="text/javascript">
    /* 新增 / 修改: the form's grant through the page's AddRecharegBranch / UpRecharegBranch (修改: the branch of the row
       chosen, HFlowID); 删除: the chosen row's through DelRechareg. The answer shows, then the list is queried again. */
    function _v(id) { return trim(_el(id).value); }
    function _done(r, ok) {
        alert(r.value === '0' ? ok : (r.value || (r.error && r.error.Message) || '保存失败！'));
        if (r.value === '0') _el('btnGetData').click();
    }
    function SaveGrant(add) {
        if (!add && !_v('HFlowID')) { alert('请先选择一行！'); return; }
        var f = add ? ProCode_Vip_VipBranchSaveSet.AddRecharegBranch : ProCode_Vip_VipBranchSaveSet.UpRecharegBranch;
        _done(f(_v('txtEndAmt'), _v('ddlGrantType'), _v('txtBeginDate'), _v('txtEndDate'), add ? _v('txtBranchList_txtNO') : _v('HFlowID')), add ? '新增成功！' : '修改成功！');
    }
    function DelGrant() {
        if (!_v('HFlowID')) { alert('请先选择一行！'); return; }
        _done(ProCode_Vip_VipBranchSaveSet.DelRechareg(_v('HFlowID')), '删除成功！');
    }
    /* A row's click (data-selbox puts its branch in HFlowID) shows that branch's grant (GetRechareg) in the form. */
    document.addEventListener('click', function (ev) {
        var grid = _el('gvVipRecharge');
        if (!grid || !grid.contains(ev.target) || !_v('HFlowID')) return;
        var g = null;
        try { g = new Function('return ' + ProCode_Vip_VipBranchSaveSet.GetRechareg(_v('HFlowID')).value)(); } catch (e) { }
        if (!g) return;
        var set = { txtEndAmt: g.grant_amt, ddlGrantType: g.grant_type, txtBeginDate: g.begin_date, txtEndDate: g.end_date,
            txtBranchList_txtNO: g.branch_no, txtBranchList_txtName: g.branch_name, txtBranchList_txtShow: '[' + g.branch_no + ']' + g.branch_name };
        for (var id in set) if (_el(id)) _el(id).value = set[id];
    });
</script>
</asp:Content>
