<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_macApproval" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>电脑审批</title></head>
<body>
<form id="form1" runat="server">
    <h3>电脑审批</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnPass" runat="server" OnServerClick="btnPass_Click">审批通过</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnStop" runat="server" OnServerClick="btnStop_Click">终止</button>
    <button type="button" id="btnDel" runat="server" OnServerClick="btnDel_Click">删除</button>
    <div>关键字：<asp:TextBox ID="txtKeyword" runat="server" /></div>
    <input type="hidden" id="hidSelectedMac" runat="server" />
    <input type="button" id="btnGvUserBind" runat="server" OnServerClick="btnGvUserBind_Click" style="display: none" />
    <input type="hidden" id="hidUsers" runat="server" />
    <input type="button" id="btnAddUser" runat="server" value="新增" OnServerClick="btnAddUser_Click" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvMac" runat="server" AutoGenerateColumns="False" OnBind="gvMac_Bind" OnRowDataBound="gvMac_RowDataBound" OnCellEdit="gvMac_CellEdit" data-selbox="hidSelectedMac">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><input type="checkbox" id="chkMacGrant" runat="server" value='<%# Eval("mac_addr") %>' /></ItemTemplate></tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="mac_addr" DataField="mac_addr" HeaderText="计算机标识" />
        <tc3:BoundFieldEx ColName="computer_name" DataField="computer_name" HeaderText="计算机名" />
        <tc3:EditCellField ColName="remark" DataField="remark" HeaderText="备注" />
        <tc3:BoundFieldEx ColName="approval_flag" DataField="approval_flag" HeaderText="审批状态" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:BoundFieldEx ColName="create_time" DataField="create_time" HeaderText="创建时间" />
        <tc3:BoundFieldEx ColName="last_update_time" DataField="last_update_time" HeaderText="最后修改时间" />
        <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
    </Columns>
    </tc3:GridViewEx>
    <button type="button" id="btnInsert" runat="server">新增</button>
    <button type="button" id="btnRemove" runat="server" OnServerClick="btnRemove_Click">移除用户</button>
    <tc3:GridViewEx ID="gvUsers" runat="server" AutoGenerateColumns="False" OnBind="gvUsers_Bind">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><input type="checkbox" id="chkUser" runat="server" value='<%# Eval("oper_id") %>' /></ItemTemplate></tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员编号" />
        <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员名称" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店号" />
    </Columns>
    </tc3:GridViewEx>
</form>
</body>
</html>
