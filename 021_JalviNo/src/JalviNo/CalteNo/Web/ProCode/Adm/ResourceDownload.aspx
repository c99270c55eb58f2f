<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_ResourceDownload" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>资源下载</title></head>
<body>
<form id="form1" runat="server">
    <h3>资源下载</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="Label3" runat="server"></asp:Label>
    <asp:Label ID="lbSize2" runat="server"></asp:Label>
    <asp:Label ID="lbTime2" runat="server"></asp:Label>
    <asp:Button ID="btnDownload2" runat="server" OnClick="btnDownload2_Click" Text="btnDownload2" />
    <asp:Label ID="lblSoftWareName" runat="server"></asp:Label>
    <asp:Label ID="lbsize" runat="server"></asp:Label>
    <asp:Label ID="lbsign" runat="server"></asp:Label>
    <asp:Label ID="lbtime" runat="server"></asp:Label>
    <asp:Button ID="btnDownload" runat="server" OnClick="btnDownload_Click" Text="btnDownload" />
    <table><tr id="trWarning" runat="server"><td></td></tr></table>
    <asp:HiddenField ID="HidTradeVersion" runat="server" />
    <asp:Label ID="lblWWW" runat="server"></asp:Label>
    <asp:Label ID="Label6" runat="server"></asp:Label>
    <asp:Label ID="Label7" runat="server"></asp:Label>
</form>
</body>
</html>
