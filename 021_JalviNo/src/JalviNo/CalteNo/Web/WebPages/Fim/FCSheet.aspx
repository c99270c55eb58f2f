<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FCSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FCSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
