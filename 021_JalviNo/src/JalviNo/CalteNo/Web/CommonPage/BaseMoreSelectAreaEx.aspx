<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_BaseMoreSelectAreaEx" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>基础资料选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3><%= Page.Title %></h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:CheckBox ID="cbArea" runat="server" Text="按区域查询" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <asp:TextBox ID="hidTypeNo" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" AutoGenerateColumns="False"><Columns><tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></tc3:TemplateFieldEx><tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" /><tc3:BoundFieldEx ColName="code_id" DataField="code_id" HeaderText="编码" /><tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="名称" /></Columns></tc3:GridViewEx>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
</form>
</body>
</html>
