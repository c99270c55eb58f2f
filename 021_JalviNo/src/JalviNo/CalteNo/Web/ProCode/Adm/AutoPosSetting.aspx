<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_AutoPosSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>自动POS设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>自动POS设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>小票标题：<asp:TextBox ID="txtpos_prn_title" runat="server" /></div>
    <div>附加信息1：<asp:TextBox ID="txtpos_prn_title1" runat="server" /></div>
    <div>票尾信息1：<asp:TextBox ID="txtpos_prn_footer" runat="server" /></div>
    <div>票尾信息2：<asp:TextBox ID="txtpos_prn_footer2" runat="server" /></div>
    <div>票尾信息3：<asp:TextBox ID="txtpos_prn_footer3" runat="server" /></div>
    <div>票尾信息4：<asp:TextBox ID="txtpos_prn_footer4" runat="server" /></div>
    <div>票尾信息5：<asp:TextBox ID="txtpos_prn_footer5" runat="server" /></div>
    <div>票尾信息6：<asp:TextBox ID="txtpos_prn_footer6" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
</form>
</body>
</html>
