<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreEncourage" %>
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
    <asp:DropDownList ID="ddlCondition" runat="server" />
    <asp:TextBox ID="txtCondition" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:TextBox ID="TextBox1" runat="server" />
    <asp:TextBox ID="score" runat="server" />
    <asp:Button ID="btnAddScore" runat="server" OnClick="btnAddScore_Click" Text="btnAddScore" />
    <asp:TextBox ID="memo" runat="server" />
    <asp:TextBox ID="card_id" runat="server" />
    <asp:TextBox ID="cardtype" runat="server" />
    <asp:TextBox ID="card_no" runat="server" />
    <asp:TextBox ID="vip_name" runat="server" />
    <asp:TextBox ID="vip_name_hidden" runat="server" />
    <asp:TextBox ID="vip_add1" runat="server" />
    <asp:TextBox ID="vip_tel_hidden" runat="server" />
    <asp:TextBox ID="now_acc_num" runat="server" />
    <asp:TextBox ID="acc_num" runat="server" />
    <asp:TextBox ID="card_status" runat="server" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="btnZero" />
</form>
</body>
</html>
