<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_BatchToSave" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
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
    <asp:TextBox ID="txtCondCardId" runat="server" />
    <asp:TextBox ID="txtCondCardNo" runat="server" />
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="btnQ" />
    <asp:DropDownList ID="ddlCardType" runat="server" />
    <asp:TextBox ID="txtCondAccNum" runat="server" />
    <asp:TextBox ID="hidTxtLoad" runat="server" />
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound"></tc3:GridViewEx>
    <asp:RadioButton ID="rdoLowScoreA" runat="server" />
    <asp:RadioButton ID="rdoLowScoreN" runat="server" />
    <asp:DropDownList ID="conversionType" runat="server" OnTextChanged="conversionType_TextChanged" AutoPostBack="True"><asp:ListItem Value="按积分" Text="按积分" /><asp:ListItem Value="按百分比" Text="按百分比" /></asp:DropDownList>
    <asp:TextBox ID="txtUseNum" runat="server" />
    <div id="proportion" runat="server"></div>
    <asp:Button ID="btnConvert" runat="server" OnClick="btnConvert_Click" Text="btnConvert" />
    <asp:TextBox ID="hidNSelectedCards" runat="server" />
</form>
</body>
</html>
