<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WOrderBillDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtDate" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:TextBox ID="txtBranch" runat="server" />
    <asp:TextBox ID="txtStatus" runat="server" />
    <asp:TextBox ID="txtOrderMan" runat="server" />
    <asp:TextBox ID="txtOrderTel" runat="server" />
    <asp:TextBox ID="txtPayState" runat="server" />
    <asp:TextBox ID="txtAddress" runat="server" />
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnPosTypePrint" runat="server" OnClick="btnPosTypePrint_Click" Text="btnPosTypePrint" />
</form>
</body>
</html>
