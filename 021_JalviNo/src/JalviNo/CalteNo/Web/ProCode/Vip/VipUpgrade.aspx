<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipUpgrade" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="menuId" runat="server" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" />
    <asp:TextBox ID="OPState" runat="server" />
    <button type="button" id="btnIns" runat="server">btnIns</button>
    <button type="button" id="btnClose" runat="server">btnClose</button>
    <asp:RadioButtonList ID="rdoUpgrade" runat="server" OnSelectedIndexChanged="rdoUpgrade_SelectedChanged" AutoPostBack="True">
        <asp:ListItem Value="0" Text="累计积分" /><asp:ListItem Value="1" Text="消费额" /><asp:ListItem Value="2" Text="剩余积分" />
        <asp:ListItem Value="3" Text="剩余金额" /><asp:ListItem Value="4" Text="单次充值金额" /><asp:ListItem Value="6" Text="累计充值金额" />
    </asp:RadioButtonList>
    <asp:Label ID="lbShowTip" runat="server"></asp:Label>
    <asp:TextBox ID="txtType" runat="server" />
    <asp:TextBox ID="txtTypeID" runat="server" />
    <asp:CheckBox ID="chkUpdate" runat="server" />
    <asp:CheckBox ID="chkData" runat="server" />
    <asp:TextBox ID="txtDataMonth" runat="server" />
    <asp:CheckBox ID="chkPlus" runat="server" />
    <asp:CheckBox ID="chkJC" runat="server" />
    <asp:TextBox ID="txtjifen" runat="server" />
    <asp:TextBox ID="txtNowacc" runat="server" />
    <asp:TextBox ID="txtxiaofei" runat="server" />
    <asp:TextBox ID="txtNowSav" runat="server" />
    <asp:TextBox ID="hidflg" runat="server" />
    <asp:TextBox ID="hidBranchClsNo" runat="server" />
    <asp:TextBox ID="txtsingle" runat="server" />
    <asp:TextBox ID="txtSaveAmt" runat="server" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="btnOK" />
</form>
</body>
</html>
