<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GFSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.GFSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
