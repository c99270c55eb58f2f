<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_CL_BeauticianInfoEdit" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtBeauticianNo" runat="server" />
    <asp:TextBox ID="txtBeauticianName" runat="server" />
    <asp:DropDownList ID="ddlType" runat="server" />
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:CheckBox ID="chkStatus" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" />
    <asp:CheckBox ID="chkContinue" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
