<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WVipInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvOrder" runat="server" OnBind="gvOrder_Bind" OnRowDataBound="gvOrder_RowDataBound"></tc3:GridViewEx>
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:TextBox ID="hidSheetNo" runat="server" />
    <asp:RadioButtonList ID="rblApprove" runat="server" />
    <asp:TextBox ID="txtCardNo" runat="server" />
    <asp:TextBox ID="txtCardType" runat="server" />
    <asp:TextBox ID="txtMobileNo" runat="server" />
    <asp:TextBox ID="txtVipName" runat="server" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" Text="btnApprove" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnReturn" runat="server" OnClick="btnReturn_Click" Text="btnReturn" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
