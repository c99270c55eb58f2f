<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErroPage.aspx.cs" Inherits="JalviNo.CalteNo.Web.ErroPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>错误</title></head>
<body>
  <form id="form1" runat="server">
    <h3>错误</h3>
    <p>系统出错，请重新登录。</p>
    <a href="Login.aspx">登录</a>
  </form>
</body>
</html>
