<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FPSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FPSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
