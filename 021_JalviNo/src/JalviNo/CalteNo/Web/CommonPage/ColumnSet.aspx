<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ColumnSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Literal ID="ltlTitle" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:Literal ID="Literal1" runat="server" />
    <asp:TextBox ID="PageSize" runat="server" />
    <asp:Literal ID="Literal2" runat="server" />
    <asp:TextBox ID="txtPrintName" runat="server" />
    <tc3:GridViewEx ID="gvCol" runat="server" OnBind="gvCol_Bind" OnRowDataBound="gvCol_RowDataBound" OnRowCommand="gvCol_RowCommand"></tc3:GridViewEx>
    <table><tr id="trOther" runat="server"><td></td></tr></table>
    <input type="checkbox" id="chkSummary" runat="server" />
    <asp:Literal ID="ltlSummary" runat="server" />
    <input type="checkbox" id="chkFooter2" runat="server" />
    <asp:Literal ID="ltlFooter2" runat="server" />
    <asp:TextBox ID="txtFooter2" runat="server" />
    <input type="checkbox" id="chkFooter1" runat="server" />
    <asp:Literal ID="ltlFooter1" runat="server" />
    <asp:TextBox ID="txtFooter1" runat="server" />
    <input type="checkbox" id="chkFooter3" runat="server" />
    <asp:Literal ID="ltlFooter3" runat="server" />
    <asp:TextBox ID="txtFooter3" runat="server" />
    <asp:Button ID="btnDefaul" runat="server" OnClick="btnDefaul_Click" Text="btnDefaul" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <asp:Label ID="labelinfo" runat="server"></asp:Label>
</form>
</body>
</html>
