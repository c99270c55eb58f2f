<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CPSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.CPSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
