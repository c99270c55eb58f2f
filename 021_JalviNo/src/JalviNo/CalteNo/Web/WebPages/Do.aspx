<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Do.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Do" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title></title></head>
<body>
  <form id="form1" runat="server">
  </form>
</body>
</html>
