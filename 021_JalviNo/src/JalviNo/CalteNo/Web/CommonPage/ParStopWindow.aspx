<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ParStopWindow" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="hidQuery" />
    <asp:RadioButtonList ID="RadioParState" runat="server" OnSelectedIndexChanged="RadioParState_SelectedIndexChanged" AutoPostBack="True" />
    <tc3:GridViewEx ID="gvItemList" runat="server" AutoGenerateColumns="False"><Columns><tc3:TemplateFieldEx ColName="cbitem" HeaderText="选择"><ItemTemplate><input type="checkbox" id="cbitem" runat="server" /></ItemTemplate></tc3:TemplateFieldEx></Columns></tc3:GridViewEx>
    <input type="hidden" id="hidplanno" runat="server" />
    <input type="hidden" id="hidtotype" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
