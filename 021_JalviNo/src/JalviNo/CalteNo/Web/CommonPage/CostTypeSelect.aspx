<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_CostTypeSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>费用类型选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>费用类型选择</h3>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <tc3:GridViewEx ID="gvItemList" runat="server"></tc3:GridViewEx>
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
</form>
</body>
</html>
