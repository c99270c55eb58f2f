<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkPlanQuery" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营销方案查询</title></head>
<body>
<form id="form1" runat="server">
    <h3>营销方案查询</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <button type="button" id="btnInsert" runat="server">新增</button>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" Style="display: none" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" AutoGenerateColumns="False" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound" data-selbox="ctl00_hidSheet_No" data-selcol="0">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="plan_no" DataTextField="plan_no" HeaderText="方案编号" />
            <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
            <tc3:BoundFieldEx ColName="plan_type" DataField="plan_type" HeaderText="方案类型" />
            <tc3:BoundFieldEx ColName="send_begin_date" DataField="send_begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="send_end_date" DataField="send_end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
            <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核标志" />
            <tc3:BoundFieldEx ColName="confirm_man" DataField="confirm_man" HeaderText="审核人" />
            <tc3:BoundFieldEx ColName="confirm_date" DataField="confirm_date" HeaderText="审核日期" />
            <tc3:BoundFieldEx ColName="plan_memo" DataField="plan_memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    审核状态：<asp:RadioButtonList ID="rblApproveFlag" runat="server"><asp:ListItem Value="" Text="全部" Selected="True" /><asp:ListItem Value="0" Text="未审核" /><asp:ListItem Value="1" Text="已审核" /><asp:ListItem Value="2" Text="已终止" /></asp:RadioButtonList>
    <div>操作日期：<uc:UCOperDate ID="txtOperDate" runat="server" /></div>
    <div>操作员：<uc:UCBaseCode ID="txtOperID" runat="server" UCBaseType="Oper" /></div>
    <div>方案名称：<asp:TextBox ID="txtPlanName" runat="server" /></div>
    <div>方案编号：<asp:TextBox ID="txtSheetNo" runat="server" /></div>
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" Text="审核" />
    <button type="button" id="btnStop" runat="server" onserverclick="btnStop_ServerClick">终止</button>
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</form>
</body>
</html>
