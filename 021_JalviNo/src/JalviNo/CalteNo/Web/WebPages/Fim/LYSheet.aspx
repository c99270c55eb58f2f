<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LYSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.LYSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
