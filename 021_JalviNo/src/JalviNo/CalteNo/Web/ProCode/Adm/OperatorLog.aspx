<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="操作日志" Inherits="ProCode_Adm_OperatorLog" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>操作日志</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnDelect" runat="server" OnServerClick="btnDelect_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:TextBox ID="hidFlowId" runat="server" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    <div>操作日期：<uc:UCOperDate ID="ucDate" runat="server" /></div>
    <div>操作员：<uc:UCBaseCode ID="txtOperId" runat="server" UCBaseType="Oper" /></div>
    <div>机构：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>功能：<asp:TextBox ID="txtTranNo" runat="server" /></div>
    <div>操作内容：<asp:TextBox ID="txtDescription" runat="server" /></div>
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" AutoGenerateColumns="False" data-selbox="hidFlowId" data-selcol="0">
        <Columns>
            <tc3:BoundFieldEx ColName="flow_id" DataField="flow_id" HeaderText="流水号" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员编码" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="computer_name" DataField="computer_name" HeaderText="计算机名" />
            <tc3:BoundFieldEx ColName="trans_no" DataField="trans_no" HeaderText="功能" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编码" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构" />
            <tc3:BoundFieldEx ColName="description" DataField="description" HeaderText="操作内容" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
            <tc3:BoundFieldEx ColName="modify_type" DataField="modify_type" HeaderText="操作类型" />
            <tc3:BoundFieldEx ColName="modify_values" DataField="modify_values" HeaderText="修改值" />
            <tc3:BoundFieldEx ColName="table_name" DataField="table_name" HeaderText="表名" />
        </Columns>
    </tc3:GridViewEx>
</asp:Content>
