<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateStatus" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>礼券状态</title></head>
<body>
<form id="form1" runat="server">
    <h3>礼券状态</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    操作员：<asp:TextBox ID="txtOperIdAll" runat="server" />
    操作日期：<asp:TextBox ID="txtOperDateAll" runat="server" />
    状态：<asp:DropDownList ID="ddlStatusAll" runat="server" />
    <br />有效期：<uc:UCCalendar ID="txtValidDateAll" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <br /><asp:Button ID="btnSaveCreate" runat="server" Text="保存" />
    <asp:Button ID="btnBackAll" runat="server" Text="返回" />
</form>
</body>
</html>
