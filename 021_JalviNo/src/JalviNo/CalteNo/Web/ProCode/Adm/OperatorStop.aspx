<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_OperatorStop" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>操作员停用</title></head>
<body>
<form id="form1" runat="server">
    <h3>操作员停用</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnDelect" runat="server" OnServerClick="btnDelect_Click">踢出</button>
    <asp:TextBox ID="hidFlowId" runat="server" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    <div>操作员：<uc:UCBaseCode ID="txtOperId" runat="server" UCBaseType="Oper" /></div>
    <div>计算机：<asp:TextBox ID="txtComputer" runat="server" /></div>
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" AutoGenerateColumns="False" data-selbox="hidFlowId" data-selkey="{1}&#9;{4}&#9;{2}">
        <Columns>
            <tc3:BoundFieldEx ColName="flow_id" DataField="flow_id" HeaderText="流水号" />
            <tc3:BoundFieldEx ColName="oper_guid" DataField="oper_guid" HeaderText="登录标识" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员编码" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编码" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构" />
            <tc3:BoundFieldEx ColName="ip_addr" DataField="ip_addr" HeaderText="计算机" />
            <tc3:BoundFieldEx ColName="login_time" DataField="login_time" HeaderText="登录时间" />
            <tc3:BoundFieldEx ColName="last_time" DataField="last_time" HeaderText="最后操作时间" />
        </Columns>
    </tc3:GridViewEx>
<script type="text/javascript">
    /* A page of the online operators is being fetched: the pointer waits until the page comes back. */
    function Wait() {
        document.body.style.cursor = 'wait';
    }
</script>
</form>
</body>
</html>
