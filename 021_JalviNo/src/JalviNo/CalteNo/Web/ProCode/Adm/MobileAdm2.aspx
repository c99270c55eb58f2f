<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_MobileAdm2" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtWWW" runat="server" />
    <asp:TextBox ID="txtActiveServerUrl" runat="server" />
    <asp:Button ID="btnActiveServerUrl" runat="server" OnClick="btnActiveServerUrl_Click" Text="btnActiveServerUrl" />
    <asp:Label ID="txtActiveMessage" runat="server"></asp:Label>
    <asp:Button ID="btnMobile" runat="server" Text="btnMobile" />
    <asp:Button ID="btnApp" runat="server" OnClick="btnApp_Click" Text="btnApp" />
    <asp:Label ID="lblAppMessage" runat="server"></asp:Label>
    <asp:Image ID="imgMobile" runat="server" />
    <asp:Label ID="lbShow" runat="server"></asp:Label>
    <asp:Image ID="imgApp" runat="server" />
    <asp:Label ID="lbShow2" runat="server"></asp:Label>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidId" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvOrderList" runat="server" OnRowDataBound="gvOrderList_RowDataBound" OnBind="gvOrderList_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnDownload" runat="server" OnClick="btnDownload_Click" Text="btnDownload" />
</form>
</body>
</html>
