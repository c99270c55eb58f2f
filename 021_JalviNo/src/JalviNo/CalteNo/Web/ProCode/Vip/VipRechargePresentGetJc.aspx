<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargePresentGetJc" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>计次项目选择</title></head>
<body>
<form id="form1" runat="server">
    <h3>计次项目选择</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div>关键字：<asp:TextBox ID="txtQuery" runat="server" /></div>
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" Style="display: none" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind"></tc3:GridViewEx>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidSelectAllFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:HiddenField ID="hidRowCount" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
</form>
</body>
</html>
