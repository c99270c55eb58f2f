<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreDiscountInput" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>积分抵现</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分抵现</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidIsChanged" runat="server" />
    <div>会员类别：<asp:DropDownList ID="ddlVipType" runat="server" /></div>
    <div>积分：<asp:TextBox ID="txtAccNum" runat="server" /></div>
    <div>折扣：<asp:TextBox ID="txtAccDisc" runat="server" /></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
