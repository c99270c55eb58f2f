<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_CardChange" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="tbStatus" runat="server" />
    <asp:TextBox ID="tbParam" runat="server" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" />
    <asp:Image ID="Image8" runat="server" />
    <div id="sp_basic" runat="server"></div>
    <uc:UCBaseCode ID="txtVipInfoNO" runat="server" />
    <asp:TextBox ID="TextBox1" runat="server" />
    <asp:TextBox ID="tbStatus2" runat="server" />
    <asp:TextBox ID="validate2" runat="server" />
    <asp:TextBox ID="savingflag" runat="server" />
    <asp:TextBox ID="savingflag2" runat="server" />
    <asp:TextBox ID="itemflag" runat="server" />
    <asp:TextBox ID="itemflag2" runat="server" />
    <asp:TextBox ID="now_acc_num" runat="server" />
    <asp:TextBox ID="now_acc_num2" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:TextBox ID="txtCondition2" runat="server" />
    <asp:Button ID="btnQuery2" runat="server" Text="btnQuery2" />
    <asp:Button ID="btnGetNewCard" runat="server" OnClick="btnGetNewCard_Click" Text="btnGetNewCard" />
    <asp:TextBox ID="card_id" runat="server" />
    <asp:TextBox ID="cardtype" runat="server" />
    <asp:TextBox ID="card_no" runat="server" />
    <asp:TextBox ID="vip_name" runat="server" />
    <asp:TextBox ID="vip_name_hidden" runat="server" />
    <asp:TextBox ID="vip_tel" runat="server" />
    <asp:TextBox ID="vip_tel_hidden" runat="server" />
    <asp:TextBox ID="acc_num" runat="server" />
    <asp:TextBox ID="card_status" runat="server" />
    <asp:TextBox ID="TextBox5" runat="server" />
    <asp:TextBox ID="residual_amt" runat="server" />
    <asp:TextBox ID="cbsavingflag" runat="server" />
    <asp:TextBox ID="cbitemflag" runat="server" />
    <asp:TextBox ID="card_id2" runat="server" />
    <asp:TextBox ID="cardtype2" runat="server" />
    <asp:TextBox ID="card_no2" runat="server" />
    <asp:TextBox ID="vip_name2" runat="server" />
    <asp:TextBox ID="social_id2" runat="server" />
    <asp:TextBox ID="vip_add2" runat="server" />
    <asp:TextBox ID="TextBox8" runat="server" />
    <asp:TextBox ID="card_status2" runat="server" />
    <asp:TextBox ID="residual_amt2" runat="server" />
    <asp:TextBox ID="cbsavingflag2" runat="server" />
    <asp:TextBox ID="cbitemflag2" runat="server" />
</form>
</body>
</html>
