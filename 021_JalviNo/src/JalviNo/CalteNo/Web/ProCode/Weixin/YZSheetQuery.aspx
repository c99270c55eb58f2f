<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZSheetQuery" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvOrder" runat="server" OnBind="gvOrder_Bind" OnRowDataBound="gvOrder_RowDataBound"></tc3:GridViewEx>
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:RadioButtonList ID="rdoStatus" runat="server" />
    <asp:TextBox ID="txtBuyerNick" runat="server" />
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <asp:TextBox ID="txtReceiverMobilel" runat="server" />
    <asp:TextBox ID="txtReceiverName" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnGetOrder" runat="server" OnClick="btnGetOrder_Click" Text="btnGetOrder" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
