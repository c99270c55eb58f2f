<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FSSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FSSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
