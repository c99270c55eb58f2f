<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreEncourage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分奖励</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分奖励</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="tbStatus" runat="server" Style="display: none" />
    <asp:TextBox ID="tbParam" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:Image ID="Image8" runat="server" />
    <div id="sp_basic" runat="server"></div>
    <div>查询条件：<asp:DropDownList ID="ddlCondition" runat="server" /></div>
    <div>会员ID：<asp:TextBox ID="txtCondition" runat="server" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:TextBox ID="TextBox1" runat="server" Style="display: none" />
    <div>奖励积分：<asp:TextBox ID="score" runat="server" /></div>
    <asp:Button ID="btnAddScore" runat="server" OnClick="btnAddScore_Click" Text="积分奖励" />
    <div>备注：<asp:TextBox ID="memo" runat="server" /></div>
    <div>会员ID：<asp:TextBox ID="card_id" runat="server" /></div>
    <div>会员等级：<asp:TextBox ID="cardtype" runat="server" /></div>
    <div>会员卡号：<asp:TextBox ID="card_no" runat="server" /></div>
    <div id="vip_name_hiddenshow" style="display: none">姓名：<asp:TextBox ID="vip_name" runat="server" /></div>
    <div id="vip_name_show">姓名：<asp:TextBox ID="vip_name_hidden" runat="server" /></div>
    <div id="vip_tel_hiddenshow" style="display: none">电话：<asp:TextBox ID="vip_add1" runat="server" /></div>
    <div id="vip_tel_show">电话：<asp:TextBox ID="vip_tel_hidden" runat="server" /></div>
    <div>当前积分：<asp:TextBox ID="now_acc_num" runat="server" /></div>
    <div>累计积分：<asp:TextBox ID="acc_num" runat="server" /></div>
    <div>卡状态：<asp:TextBox ID="card_status" runat="server" /></div>
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="未查询到有效会员" Style="display: none" />
</form>
</body>
</html>
