<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_CardOperate" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>卡操作</title></head>
<body>
<form id="form1" runat="server">
    <h3>卡操作</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="tbStatus" runat="server" Style="display: none" />
    <asp:TextBox ID="tbParam" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:Image ID="Image8" runat="server" />
    <div id="sp_basic" runat="server"></div>
    查询条件：<asp:DropDownList ID="ddlCondition" runat="server"><asp:ListItem Value="0" Text="卡ID" /><asp:ListItem Value="1" Text="卡号" /><asp:ListItem Value="2" Text="手机号" /><asp:ListItem Value="3" Text="姓名" /></asp:DropDownList>
    <div>卡ID：<uc:UCBaseCode ID="txtVipInfoNO" runat="server" UCBaseType="MemberInfo" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnOperateGS" runat="server" Text="挂失" Style="display: none" />
    <asp:Button ID="btnOperateHF" runat="server" Text="恢复" Style="display: none" />
    <asp:Button ID="btnOperateTK" runat="server" Text="退卡" Style="display: none" />
    <asp:Button ID="btnOperateZF" runat="server" Text="作废" Style="display: none" />
    <div>会员ID：<asp:TextBox ID="card_id" runat="server" /></div>
    <div>会员卡号：<asp:TextBox ID="card_no" runat="server" /></div>
    <div id="vip_name_hiddenshow" style="display: none">姓名：<asp:TextBox ID="vip_name" runat="server" /></div>
    <div id="vip_name_show">姓名：<asp:TextBox ID="vip_name_hidden" runat="server" /></div>
    <div id="vip_tel_hiddenshow" style="display: none">电话：<asp:TextBox ID="vip_tel" runat="server" /></div>
    <div id="vip_tel_show">电话：<asp:TextBox ID="vip_tel_hidden" runat="server" /></div>
    <asp:TextBox ID="TextBox5" runat="server" Style="display: none" />
    <div>卡状态：<asp:TextBox ID="card_status" runat="server" /></div>
    <div>密码：<asp:TextBox ID="pass" runat="server" /></div>
    <div>储值余额：<asp:TextBox ID="residual_amt" runat="server" /></div>
    <div>储值总额：<asp:TextBox ID="save_amt" runat="server" /></div>
    <div>发卡日期：<asp:TextBox ID="oper_date" runat="server" /></div>
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="未查询到有效会员" Style="display: none" />
    <asp:Button ID="btnGS" runat="server" OnClick="btnGS_Click" Text="挂失" />
    <asp:Button ID="btnHF" runat="server" OnClick="btnHF_Click" Text="恢复" />
    <asp:Button ID="btnTK" runat="server" OnClick="btnTK_Click" Text="退卡" />
    <asp:Button ID="btnZF" runat="server" OnClick="btnZF_Click" Text="作废" />
</form>
</body>
</html>
