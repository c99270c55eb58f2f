<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_BrandSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>品牌选择</title></head>
<body>
<form id="form1" runat="server">
    <h3>品牌选择</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <asp:TextBox ID="hidTypeNo" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind"></tc3:GridViewEx>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
</form>
</body>
</html>
