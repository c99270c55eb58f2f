<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCBaseCode" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" Text="btnClear" />
    <asp:Button ID="btnInsert" runat="server" Text="btnInsert" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="btnOK" />
    <tc3:GridViewEx ID="gvBaseCode" runat="server" OnSorting="gvBaseCode_Sorting" OnPageIndexChanging="gvBaseCode_PageIndexChanging" OnRowDataBound="gvBaseCode_RowDataBound" OnBind="gvBaseCode_Bing"></tc3:GridViewEx>
    <asp:TextBox ID="hidCondition" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="hidQuery" />
    <asp:TextBox ID="hidflg" runat="server" />
    <asp:Label ID="lblDate" runat="server"></asp:Label>
    <asp:Label ID="lblTitel" runat="server"></asp:Label>
    <asp:Label ID="lblZhi" runat="server"></asp:Label>
    <asp:Label ID="lblbranch" runat="server"></asp:Label>
    <asp:HiddenField ID="txtBeginDate" runat="server" />
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:HiddenField ID="txtEndDate" runat="server" />
    <asp:TextBox ID="txtItemNO" runat="server" />
    <asp:TextBox ID="txtPageName" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" />
</form>
</body>
</html>
