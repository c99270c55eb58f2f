<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Amd_SystemMsgInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:TextBox ID="oper_name" runat="server" />
    <asp:TextBox ID="oper_date" runat="server" />
    <uc:UCBaseCode ID="txtTo" runat="server" />
    <asp:TextBox ID="msg_subject" runat="server" />
    <asp:TextBox ID="msg_detail" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="btnCopy" />
</form>
</body>
</html>
