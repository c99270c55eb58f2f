<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_PromotionProject" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCPromotionProject.ascx" TagName="UCPromotionProject" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>促销方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>促销方案</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnInsert" runat="server">新增</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnApprove" runat="server" OnServerClick="btnApprove_Click">审核</button>
    <button type="button" id="btnStop" runat="server" OnServerClick="btnStop_Click">终止</button>
    <button type="button" id="brnDelay" runat="server" OnServerClick="brnDelay_Click">延期</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    <table>
        <tr>
            <td>操作日期：<uc:UCOperDate ID="txtOperDate" runat="server" /></td>
            <td><asp:CheckBox ID="chkEndDate" runat="server" Text="按结束日期查询" /> <asp:CheckBox ID="IsValidPeriod" runat="server" Text="有效期内" /></td>
            <td>门店：<uc:UCBranchNo ID="txtBranch" runat="server" UCBaseType="Branch" /></td>
        </tr>
        <tr>
            <td>会员类型：<uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" /></td>
            <td>审核状态：<asp:RadioButtonList ID="rblApproveFlag" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="" Selected="True">全部</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem><asp:ListItem Value="2">已终止</asp:ListItem></asp:RadioButtonList></td>
            <td>促销单号：<uc:UCPromotionProject ID="txtSheetNo" runat="server" /></td>
        </tr>
        <tr>
            <td>操作员：<uc:UCBaseCode ID="txtOperID" runat="server" UCBaseType="User" /></td>
            <td>方案名称：<asp:TextBox ID="txtPlanName" runat="server" /></td>
            <td></td>
        </tr>
    </table>
    <table><tr id="supZtQuery" runat="server"><td>
    支持中台：<asp:RadioButtonList ID="rblSupZt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    同步中台：<asp:RadioButtonList ID="rblToZt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    </td></tr></table>
    <asp:Image ID="Image4" runat="server" />
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound" AutoGenerateColumns="False">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="plan_no" DataTextField="plan_no" HeaderText="促销单号" />
            <tc3:BoundFieldEx ColName="plan_name" DataField="plan_name" HeaderText="方案名称" />
            <tc3:BoundFieldEx ColName="rule_no" DataField="rule_no" HeaderText="促销规则" />
            <tc3:BoundFieldEx ColName="rule_describe" DataField="rule_describe" HeaderText="规则说明" />
            <tc3:BoundFieldEx ColName="range_flag" DataField="range_flag" HeaderText="促销范围" />
            <tc3:BoundFieldEx ColName="vip_type" DataField="vip_type" HeaderText="会员类型" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核标志" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
            <tc3:BoundFieldEx ColName="confirm_date" DataField="confirm_date" HeaderText="审核日期" />
            <tc3:BoundFieldEx ColName="plan_memo" DataField="plan_memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoD" runat="server" Text="折扣" />
    <asp:RadioButton ID="rdoP" runat="server" Text="特价" />
    <asp:RadioButton ID="rdoF" runat="server" Text="买满" />
    <asp:RadioButton ID="rdoALL" runat="server" Text="全场" />
    <asp:RadioButton ID="rdoCLS" runat="server" Text="类别" />
    <asp:RadioButton ID="rdoBRAND" runat="server" Text="品牌" />
    <asp:RadioButton ID="rdoITEM" runat="server" Text="商品" />
    <asp:RadioButton ID="rdoDD" runat="server" Text="DD 折扣" />
    <asp:RadioButton ID="rdoDA" runat="server" Text="DA 满金额折扣" />
    <asp:RadioButton ID="rdoDQ" runat="server" Text="DQ 满数量折扣" />
    <asp:RadioButton ID="rdoPS" runat="server" Text="PS 特价" />
    <asp:RadioButton ID="rdoPQ" runat="server" Text="PQ 满数量特价" />
    <asp:RadioButton ID="rdoPE" runat="server" Text="PE 特价" />
    <asp:RadioButton ID="rdoFS" runat="server" Text="FS 满金额送金额" />
    <asp:RadioButton ID="rdoFR" runat="server" Text="FR 满金额减" />
    <asp:RadioButton ID="rdoFI" runat="server" Text="FI 满金额加价购" />
    <asp:RadioButton ID="rdoFG" runat="server" Text="FG 满数量赠送" />
    <asp:Button ID="btnScanAdd" runat="server" Text="btnScanAdd" Style="display: none" />
    <asp:Button ID="btnBack" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</form>
</body>
</html>
