<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_CL_ServiceType" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnReturn" runat="server" Text="btnReturn" />
    <asp:HiddenField ID="hfCurrentServiceNo" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound"></tc3:GridViewEx>
    <asp:Panel ID="pnlInsert" runat="server"></asp:Panel>
    <asp:Label ID="lblPanelTitle" runat="server"></asp:Label>
    <asp:TextBox ID="txtTypeNo" runat="server" />
    <asp:TextBox ID="txtTypeName" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" Text="btnBack" />
</form>
</body>
</html>
