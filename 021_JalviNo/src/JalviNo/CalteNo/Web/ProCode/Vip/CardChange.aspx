<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_CardChange" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>换卡</title></head>
<body>
<form id="form1" runat="server">
    <h3>换卡</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="tbStatus" runat="server" Style="display: none" />
    <asp:TextBox ID="tbParam" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:Image ID="Image8" runat="server" />
    <div id="sp_basic" runat="server"></div>
    <div>原卡：<uc:UCBaseCode ID="txtVipInfoNO" runat="server" UCBaseType="VipInfo" /></div>
    <asp:TextBox ID="TextBox1" runat="server" Style="display: none" />
    <asp:TextBox ID="tbStatus2" runat="server" Style="display: none" />
    <asp:TextBox ID="validate2" runat="server" Style="display: none" />
    <asp:TextBox ID="savingflag" runat="server" Style="display: none" />
    <asp:TextBox ID="savingflag2" runat="server" Style="display: none" />
    <asp:TextBox ID="itemflag" runat="server" Style="display: none" />
    <asp:TextBox ID="itemflag2" runat="server" Style="display: none" />
    <asp:TextBox ID="now_acc_num" runat="server" Style="display: none" />
    <asp:TextBox ID="now_acc_num2" runat="server" Style="display: none" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div>新卡：<asp:TextBox ID="txtCondition2" runat="server" /></div>
    <asp:Button ID="btnQuery2" runat="server" OnClick="btnGetNewCard_Click" Text="查询" />
    <asp:Button ID="btnGetNewCard" runat="server" OnClick="btnGetNewCard_Click" Text="换卡" />
    <div>会员ID：<asp:TextBox ID="card_id" runat="server" /></div>
    <div>会员等级：<asp:TextBox ID="cardtype" runat="server" /></div>
    <div>会员卡号：<asp:TextBox ID="card_no" runat="server" /></div>
    <div id="vip_name_hiddenshow" style="display: none">姓名：<asp:TextBox ID="vip_name" runat="server" /></div>
    <div id="vip_name_show">姓名：<asp:TextBox ID="vip_name_hidden" runat="server" /></div>
    <div id="vip_tel_hiddenshow" style="display: none">电话：<asp:TextBox ID="vip_tel" runat="server" /></div>
    <div id="vip_tel_show">电话：<asp:TextBox ID="vip_tel_hidden" runat="server" /></div>
    <div>积分：<asp:TextBox ID="acc_num" runat="server" /></div>
    <div>卡状态：<asp:TextBox ID="card_status" runat="server" /></div>
    <asp:TextBox ID="TextBox5" runat="server" Style="display: none" />
    <div>储值余额：<asp:TextBox ID="residual_amt" runat="server" /></div>
    <div>储值：<asp:TextBox ID="cbsavingflag" runat="server" /></div>
    <div>会员专享品类：<asp:TextBox ID="cbitemflag" runat="server" /></div>
    <div>新卡会员ID：<asp:TextBox ID="card_id2" runat="server" /></div>
    <div>新卡会员等级：<asp:TextBox ID="cardtype2" runat="server" /></div>
    <div>新卡卡号：<asp:TextBox ID="card_no2" runat="server" /></div>
    <div>新卡姓名：<asp:TextBox ID="vip_name2" runat="server" /></div>
    <div>身份证号：<asp:TextBox ID="social_id2" runat="server" /></div>
    <div>地址：<asp:TextBox ID="vip_add2" runat="server" /></div>
    <asp:TextBox ID="TextBox8" runat="server" Style="display: none" />
    <div>新卡卡状态：<asp:TextBox ID="card_status2" runat="server" /></div>
    <div>新卡储值余额：<asp:TextBox ID="residual_amt2" runat="server" /></div>
    <div>新卡储值：<asp:TextBox ID="cbsavingflag2" runat="server" /></div>
    <div>新卡会员专享品类：<asp:TextBox ID="cbitemflag2" runat="server" /></div>
</form>
</body>
</html>
