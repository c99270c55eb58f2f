<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainFrame.aspx.cs" Inherits="JalviNo.CalteNo.Web.MainPage.MainFrame" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><link rel="icon" href="../Images/favicon.ico" />
  <title><%= productName %></title>
  <link rel="stylesheet" href="<%= appTheme %>" />
  <script type="text/javascript" src="../Scripts/mainFrame/menu.js"></script>
</head>
<body>
  <form id="form1" runat="server">
    <div id="header">
      <img id="SiteFavicon" runat="server" alt="" />
      <img id="PageLogo" runat="server" alt="" />
      <span id="evmetorProduceName" runat="server"></span>
      <img id="EvmetorLogo" runat="server" alt="" />
    </div>
    <iframe id="mainMenu" name="mainMenu" src="MainIndex.aspx"></iframe>
    <iframe id="mainContent" name="mainContent" src="Home.aspx"></iframe>
  </form>
</body>
</html>
