<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HBSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.HBSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
