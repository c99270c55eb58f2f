<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_Default12" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>打印模板设置</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>打印模板设置</h3>
    <asp:Label ID="Label1" runat="server">打印模板：</asp:Label>
    <asp:DropDownList ID="ddlModelName" runat="server" OnSelectedIndexChanged="ddlModelName_SelectedIndexChanged" AutoPostBack="True" />
    模板名称：<asp:TextBox ID="txtModelName" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnSetDefault" runat="server" OnClick="btnSetDefault_Click" Text="设为默认" />
    <asp:Button ID="btnNewModel" runat="server" OnClick="btnNewModel_Click" Text="新增" />
    <asp:Button ID="btnDeleteModel" runat="server" OnClick="btnDeleteModel_Click" Text="删除" />
    <asp:Button ID="btnHidNewModel" runat="server" Text="btnHidNewModel" Style="display: none" />
    <asp:TextBox ID="hidFrmId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTransNo" runat="server" Style="display: none" />
    上边距：<asp:TextBox ID="txtOffsetTop" runat="server" />
    <asp:CheckBox ID="chkDisplayHead" runat="server" Text="每页显示表头" />
    <asp:CheckBox ID="chkDisplayPageSum" runat="server" Text="每页显示页合计" />
    <asp:Label ID="lbTS" runat="server">另存为模板：</asp:Label>
    <asp:TextBox ID="txtTSModelName" runat="server" />
    <asp:Button ID="btnToSave" runat="server" OnClick="btnToSave_Click" Text="另存" />
    <asp:TextBox ID="hidPrintDesign" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTableId" runat="server" Style="display: none" />
</form>
</body>
</html>
