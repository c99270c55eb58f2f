<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LYSheet1.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.LYSheet1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
