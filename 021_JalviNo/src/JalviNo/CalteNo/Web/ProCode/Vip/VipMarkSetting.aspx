<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoAllocateY" runat="server" GroupName="rdoAllocate" OnCheckedChanged="rdoAllocateY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoAllocateN" runat="server" GroupName="rdoAllocate" OnCheckedChanged="rdoAllocateN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtAllocateBegin" runat="server" />
    <asp:TextBox ID="txtAllocateEnd" runat="server" />
    <asp:TextBox ID="txtAllocateNum" runat="server" />
    <asp:CheckBox ID="chkContainsDefaultSaleMan" runat="server" />
    <asp:Button ID="btnAutoAllocSale" runat="server" OnClick="btnAutoAllocSale_Click" Text="btnAutoAllocSale" />
    <asp:RadioButton ID="rdoNoAllocateY" runat="server" GroupName="rdoNoAllocate" OnCheckedChanged="rdoNoAllocateY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoNoAllocateN" runat="server" GroupName="rdoNoAllocate" OnCheckedChanged="rdoNoAllocateN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtNoAllocateDay" runat="server" />
    <asp:TextBox ID="txtNoAllocateNum" runat="server" />
    <asp:Button ID="btnAutoNoAllocSale" runat="server" Text="btnAutoNoAllocSale" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
</form>
</body>
</html>
