<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_AddVip" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:TextBox ID="hidSelect" runat="server" />
    <asp:TextBox ID="hidCardId" runat="server" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <uc:UCCalendar ID="txtVisitDate" runat="server" />
    <uc:UCBaseCode ID="ucVisitSubject" runat="server" />
    <tc3:GridViewEx ID="gvVipInfo3" runat="server"></tc3:GridViewEx>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:TextBox ID="hidSelectedRowId" runat="server" />
    <asp:Button ID="btnInsertVip" runat="server" OnClick="btnInsertVip_Click" Text="btnInsertVip" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
