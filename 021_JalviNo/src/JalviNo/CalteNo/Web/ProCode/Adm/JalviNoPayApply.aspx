<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_JalviNoPayApply" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>支付申请</title></head>
<body>
<form id="form1" runat="server">
    <h3>支付申请</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>锁号：<asp:TextBox ID="txtno" runat="server" /></div>
    <div>产品：<asp:TextBox ID="txtproduct" runat="server" /></div>
    <div>机构代码：<asp:TextBox ID="txtcustno" runat="server" /></div>
    <div>客户名称：<asp:TextBox ID="txtshopname" runat="server" /></div>
    <div>类型：<asp:TextBox ID="txttype" runat="server" /></div>
    <div>思迅pay申请流水号：<asp:TextBox ID="txtserialno" runat="server" /></div>
    <iframe id="returnShow" runat="server"></iframe>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
</form>
</body>
</html>
