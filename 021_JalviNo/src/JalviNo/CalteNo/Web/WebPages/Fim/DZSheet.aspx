<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DZSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.DZSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
