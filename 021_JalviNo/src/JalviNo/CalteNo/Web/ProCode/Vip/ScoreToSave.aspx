<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_ScoreToSave" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:Label ID="lbTip" runat="server"></asp:Label>
    <asp:TextBox ID="cardid" runat="server" />
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="btnQ" />
    <asp:Button ID="btnConvert" runat="server" OnClick="btnConvert_Click" Text="btnConvert" />
    <asp:TextBox ID="use_accnum" runat="server" />
    <asp:TextBox ID="res_amt" runat="server" />
    <asp:TextBox ID="hidAcc2Amt" runat="server" />
    <asp:TextBox ID="txtFlow_no" runat="server" />
    <asp:TextBox ID="txtBranch_no" runat="server" />
    <asp:TextBox ID="txtCard_id" runat="server" />
    <asp:TextBox ID="txtVip_name" runat="server" />
    <asp:TextBox ID="vip_name_hidden" runat="server" />
    <asp:TextBox ID="txtCard_type" runat="server" />
    <asp:TextBox ID="txtCard_status" runat="server" />
    <asp:TextBox ID="txtVip_tel" runat="server" />
    <asp:TextBox ID="vip_tel_hidden" runat="server" />
    <asp:TextBox ID="txtOper_id" runat="server" />
    <asp:TextBox ID="txtCon_date" runat="server" />
    <asp:TextBox ID="txtRem_acc" runat="server" />
    <asp:TextBox ID="txtRem_amt" runat="server" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="btnZero" />
</form>
</body>
</html>
