<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DeliveryStaffList" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnInsert" runat="server">btnInsert</button>
    <button type="button" id="btnModify" runat="server">btnModify</button>
    <button type="button" id="btnDelete" runat="server">btnDelete</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidOpenUrl" runat="server" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" />
    <asp:TextBox ID="hidOrder_Status" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <uc:UCBranchNo ID="txtBranch" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="btnQuery" />
    <tc3:GridViewEx ID="gvSalesList" runat="server" OnBind="gvSalesList_Bind" OnRowDataBound="gvSalesList_RowDataBound"></tc3:GridViewEx>
    <asp:TextBox ID="hidGvColIndex" runat="server" />
    <asp:HiddenField ID="hidSaleID" runat="server" />
</form>
</body>
</html>
