<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="JalviNo.CalteNo.Web.MainPage.Home" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>首页</title></head>
<body>
  <form id="form1" runat="server">
    <h3>首页</h3>
  </form>
</body>
</html>
