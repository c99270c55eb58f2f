<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CDSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.CDSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
