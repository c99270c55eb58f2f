<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_RebatePercentage" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" />
    <asp:TextBox ID="hidBFNO" runat="server" />
    <asp:TextBox ID="hidBFFileName" runat="server" />
    <asp:TextBox ID="hidBFExistNames" runat="server" />
    <asp:RadioButton ID="RadioButton5" runat="server" GroupName="rdoDeductPriority" />
    <asp:RadioButton ID="RadioButton6" runat="server" GroupName="rdoDeductPriority" />
    <uc:UCOperDate ID="ucOperDateStart" runat="server" />
    <uc:UCBranchNo ID="ucWarehouse" runat="server" />
    <asp:TextBox ID="txtRunDay" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="btnSave" />
</form>
</body>
</html>
