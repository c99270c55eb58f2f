<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCPromotionProject" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <tc3:GridViewEx ID="gvBaseCode" runat="server" OnBind="gvBaseCode_Bing" OnRowDataBound="gvBaseCode_RowDataBound" OnSorting="gvBaseCode_Sorting" OnPageIndexChanging="gvBaseCode_PageIndexChanging"></tc3:GridViewEx>
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="hidQuery" />
</form>
</body>
</html>
