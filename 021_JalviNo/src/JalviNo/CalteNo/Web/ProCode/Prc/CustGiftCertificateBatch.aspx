<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_CustGiftCertificateBatch" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtVipSearch" runat="server" />
    <asp:DropDownList ID="ddlStatusAll" runat="server" />
    <asp:TextBox ID="hidGiftType" runat="server" />
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind"></tc3:GridViewEx>
    <asp:DropDownList ID="ddlVipGrade" runat="server" />
    <asp:DropDownList ID="ddlCertTypeAll" runat="server" />
    <asp:TextBox ID="txtCertCodeAll" runat="server" />
    <asp:TextBox ID="txtDescribleAll" runat="server" />
    <asp:TextBox ID="txtCertValAll" runat="server" />
    <uc:UCCalendar ID="txtValidDateAll" runat="server" />
    <asp:TextBox ID="txtBranchAll" runat="server" />
    <asp:TextBox ID="txtOperIdAll" runat="server" />
    <asp:TextBox ID="txtOperDateAll" runat="server" />
    <asp:Button ID="btnVipSearch" runat="server" OnClick="btnVipSearch_Click" Text="btnVipSearch" />
</form>
</body>
</html>
