<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员营销设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员营销设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoAllocateY" runat="server" GroupName="rdoAllocate" OnCheckedChanged="rdoAllocateY_CheckedChanged" AutoPostBack="True" Text="启用自动分配营销员" />
    <asp:RadioButton ID="rdoAllocateN" runat="server" GroupName="rdoAllocate" OnCheckedChanged="rdoAllocateN_CheckedChanged" AutoPostBack="True" Text="不启用" />
    <div>开始日期：<asp:TextBox ID="txtAllocateBegin" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtAllocateEnd" runat="server" /></div>
    <div>次数：<asp:TextBox ID="txtAllocateNum" runat="server" /></div>
    <asp:CheckBox ID="chkContainsDefaultSaleMan" runat="server" Text="包含默认营销员" />
    <asp:Button ID="btnAutoAllocSale" runat="server" OnClick="btnAutoAllocSale_Click" Text="自动分配营销员" />
    <asp:RadioButton ID="rdoNoAllocateY" runat="server" GroupName="rdoNoAllocate" OnCheckedChanged="rdoNoAllocateY_CheckedChanged" AutoPostBack="True" Text="启用未分配会员自动分配营销员" />
    <asp:RadioButton ID="rdoNoAllocateN" runat="server" GroupName="rdoNoAllocate" OnCheckedChanged="rdoNoAllocateN_CheckedChanged" AutoPostBack="True" Text="不启用" />
    <div>天数：<asp:TextBox ID="txtNoAllocateDay" runat="server" /></div>
    <div>次数：<asp:TextBox ID="txtNoAllocateNum" runat="server" /></div>
    <asp:Button ID="btnAutoNoAllocSale" runat="server" OnClick="btnAutoAllocSale_Click" Text="自动分配营销员" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
</form>
</body>
</html>
