<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound"></tc3:GridViewEx>
    <asp:TextBox ID="txtCertCode" runat="server" />
    <asp:DropDownList ID="ddlSendStatus" runat="server" />
    <asp:DropDownList ID="ddlUsedScene" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:TextBox ID="hidGiftNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
