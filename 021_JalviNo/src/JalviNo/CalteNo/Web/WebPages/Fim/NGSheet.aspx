<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NGSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.NGSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
