<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargeSpec" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>专项储值方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>专项储值方案</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div id="is_Show" runat="server">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_ServerClick">修改</button>
    <button type="button" id="btnDelete" runat="server" onclick="if (!_el('HFlowID').value) { alert('请先选择一行！'); return; } if (!confirm('确定要删除吗？')) return; var r = ProCode_Vip_VipRechargeSpec.DelRechareg(_el('HFlowID').value); alert(r.value === '0' ? '删除成功！' : r.value || '删除失败！'); if (r.value === '0') _el('btnQuery').click();">删除</button>
    <button type="button" id="btnExit" runat="server" onclick="window.close()">关闭</button>
    </div>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>门店：<asp:TextBox ID="txtBranchList" runat="server" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="is_scroll" runat="server"></div>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" AutoGenerateColumns="False" OnBind="gvVipRecharge_Bind" OnRowDataBound="gvVipRecharge_RowDataBound" data-selbox="HFlowID" data-selcol="1">
        <Columns>
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
            <tc3:BoundFieldEx ColName="plan_no" DataField="plan_no" HeaderText="方案编号" />
            <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
            <tc3:TemplateFieldEx ColName="sel" HeaderText="选择"><ItemTemplate><asp:HiddenField ID="hidPlanNo" runat="server" Value='<%# Eval("plan_no") %>' /></ItemTemplate></tc3:TemplateFieldEx>
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="HFlowID" runat="server" />
    <asp:TextBox ID="txtType" runat="server" Style="display: none" />
</form>
</body>
</html>
