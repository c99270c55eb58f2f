<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_CardOperate" %>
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
    <asp:DropDownList ID="ddlCondition" runat="server"><asp:ListItem Value="0" Text="卡ID" /><asp:ListItem Value="1" Text="卡号" /><asp:ListItem Value="2" Text="手机号" /><asp:ListItem Value="3" Text="姓名" /></asp:DropDownList>
    <uc:UCBaseCode ID="txtVipInfoNO" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Button ID="btnOperateGS" runat="server" Text="btnOperateGS" />
    <asp:Button ID="btnOperateHF" runat="server" Text="btnOperateHF" />
    <asp:Button ID="btnOperateTK" runat="server" Text="btnOperateTK" />
    <asp:Button ID="btnOperateZF" runat="server" Text="btnOperateZF" />
    <asp:TextBox ID="card_id" runat="server" />
    <asp:TextBox ID="card_no" runat="server" />
    <asp:TextBox ID="vip_name" runat="server" />
    <asp:TextBox ID="vip_name_hidden" runat="server" />
    <asp:TextBox ID="vip_tel" runat="server" />
    <asp:TextBox ID="vip_tel_hidden" runat="server" />
    <asp:TextBox ID="TextBox5" runat="server" />
    <asp:TextBox ID="card_status" runat="server" />
    <asp:TextBox ID="pass" runat="server" />
    <asp:TextBox ID="residual_amt" runat="server" />
    <asp:TextBox ID="save_amt" runat="server" />
    <asp:TextBox ID="oper_date" runat="server" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="btnZero" />
    <asp:Button ID="btnGS" runat="server" OnClick="btnGS_Click" Text="btnGS" />
    <asp:Button ID="btnHF" runat="server" OnClick="btnHF_Click" Text="btnHF" />
    <asp:Button ID="btnTK" runat="server" OnClick="btnTK_Click" Text="btnTK" />
    <asp:Button ID="btnZF" runat="server" OnClick="btnZF_Click" Text="btnZF" />
</form>
</body>
</html>
