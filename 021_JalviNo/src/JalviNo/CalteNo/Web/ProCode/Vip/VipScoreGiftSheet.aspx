<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipScoreGiftSheet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>积分赠送单</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分赠送单</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnInsert" runat="server">新增</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnApprove" runat="server" OnServerClick="btnApprove_Click">审核</button>
    <button type="button" id="btnStop" runat="server" OnServerClick="btnStop_Click">终止</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    <div>操作日期：<uc:UCOperDate ID="txtOperDate" runat="server" /></div>
    <div>会员类型：<uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" /></div>
    <div>操作员：<uc:UCBaseCode ID="txtOperID" runat="server" UCBaseType="Oper" /></div>
    <div>单据号：<asp:TextBox ID="txtSheetNo" runat="server" /></div>
    <div>单据审核状态：<asp:RadioButtonList ID="rblApproveFlag" runat="server" RepeatDirection="Horizontal"><asp:ListItem Selected="True" Value="">全部</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem><asp:ListItem Value="2">已终止</asp:ListItem></asp:RadioButtonList></div>
    <asp:Image ID="Image4" runat="server" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" AutoGenerateColumns="False" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound" data-selbox="ctl00_hidSheet_No" data-selcol="0">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="sheet_no" DataTextField="sheet_no" HeaderText="单据号" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="有效开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="有效结束日期" />
            <tc3:BoundFieldEx ColName="vip_type" DataField="vip_type" HeaderText="会员类型" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
            <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核标志" />
            <tc3:BoundFieldEx ColName="confirm_man" DataField="confirm_man" HeaderText="审核人" />
            <tc3:BoundFieldEx ColName="confirm_date" DataField="confirm_date" HeaderText="审核日期" />
            <tc3:BoundFieldEx ColName="sheet_memo" DataField="sheet_memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    </div>
</form>
</body>
</html>
