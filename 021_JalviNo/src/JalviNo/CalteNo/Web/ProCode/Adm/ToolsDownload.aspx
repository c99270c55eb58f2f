<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_ToolsDownload" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>工具下载</title></head>
<body>
<form id="form1" runat="server">
    <h3>工具下载</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="lbSizeTM" runat="server"></asp:Label>
    <asp:Label ID="lbTimeTM" runat="server"></asp:Label>
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:Label ID="lbSize2" runat="server"></asp:Label>
    <asp:Label ID="lbTime2" runat="server"></asp:Label>
    <asp:Button ID="btnDownload2" runat="server" OnClick="btnDownload2_Click" Text="下载GarriVio" />
    <div id="Div_islogin" runat="server"></div>
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <asp:Label ID="Label5" runat="server"></asp:Label>
    <asp:Label ID="Label6" runat="server"></asp:Label>
    <asp:Button ID="Button3" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:Label ID="lbsize" runat="server"></asp:Label>
    <asp:Label ID="lbtime" runat="server"></asp:Label>
    <asp:Button ID="btnDownload" runat="server" OnClick="btnDownload_Click" Text="下载iShopTools2.0" />
    <asp:Button ID="btnDownload3" runat="server" OnClick="btnDownload3_Click" Text="下载eShop4Login" />
    <asp:Button ID="btnDownloadTM" runat="server" OnClick="btnDownloadTM_Click" Text="下载条码打印工具" />
</form>
</body>
</html>
