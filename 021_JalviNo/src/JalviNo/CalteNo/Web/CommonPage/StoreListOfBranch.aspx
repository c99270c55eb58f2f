<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_StoreListOfBranch" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>仓库选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>仓库选择</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <asp:TextBox ID="hidTypeNo" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind"></tc3:GridViewEx>
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
</form>
</body>
</html>
