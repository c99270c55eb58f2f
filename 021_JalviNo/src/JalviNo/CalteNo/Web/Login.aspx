<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="JalviNo.CalteNo.Web.Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><link rel="icon" href="Images/favicon.ico" />
  <title><%= productName %></title>
  <link rel="stylesheet" href="<%= appTheme %>" />
  <script type="text/javascript">
    // the login is the Web API call api/Login/Login; data.statu 1: logged in, else data.message
    function logIn() {
      var xhr = new XMLHttpRequest();
      xhr.open("POST", "api/Login/Login");
      xhr.setRequestHeader("Content-Type", "application/json");
      xhr.onload = function () {
        var r = JSON.parse(xhr.responseText);
        if (r.success && r.data && r.data.statu == 1) { location.href = "MainPage/MainFrame.aspx"; }
        else { document.getElementById("loginMessage").innerText = r.success ? r.data.message : r.message; }
      };
      xhr.send(JSON.stringify({ Loginid: document.getElementById("Loginid").value, PassWord: document.getElementById("PassWord").value }));
      return false;
    }
  </script>
</head>
<body>
  <form id="form1" runat="server">
    <h3><%= productName %></h3>
    <img id="PageLogo" runat="server" alt="" />
    <img id="evmetorMainTitlePic" runat="server" alt="" />
    <span id="spProductName" runat="server"></span>
    操作员：<input id="Loginid" type="text" />
    密码：<input id="PassWord" type="password" />
    <button type="button" onclick="return logIn();">登录</button>
    <span id="loginMessage"><%= Server.HtmlEncode(Request.QueryString["error"]) %></span>
    <img id="EvmetorLogo" runat="server" alt="" />
  </form>
</body>
</html>
