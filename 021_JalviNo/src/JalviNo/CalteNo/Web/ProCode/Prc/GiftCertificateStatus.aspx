<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateStatus" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtOperIdAll" runat="server" />
    <asp:TextBox ID="txtOperDateAll" runat="server" />
    <asp:DropDownList ID="ddlStatusAll" runat="server" />
    <uc:UCCalendar ID="txtValidDateAll" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:Button ID="btnSaveCreate" runat="server" Text="btnSaveCreate" />
    <asp:Button ID="btnBackAll" runat="server" Text="btnBackAll" />
</form>
</body>
</html>
