<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DPSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.DPSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
