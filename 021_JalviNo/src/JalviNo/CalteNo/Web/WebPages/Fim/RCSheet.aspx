<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RCSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RCSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
