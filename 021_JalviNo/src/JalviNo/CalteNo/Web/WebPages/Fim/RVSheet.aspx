<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RVSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RVSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
