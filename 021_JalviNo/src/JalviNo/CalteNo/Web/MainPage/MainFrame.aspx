<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainFrame.aspx.cs" Inherits="JalviNo.CalteNo.Web.MainPage.MainFrame" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" />
  <title><%= productName %></title>
  <link rel="stylesheet" href="<%= appTheme %>" />
</head>
<body>
  <form id="form1" runat="server">
    <img id="SiteFavicon" runat="server" alt="" />
    <img id="PageLogo" runat="server" alt="" />
    <span id="evmetorProduceName" runat="server"></span>
    <img id="EvmetorLogo" runat="server" alt="" />
    <iframe id="mainContent" name="mainContent" src="Home.aspx"></iframe>
  </form>
</body>
</html>
