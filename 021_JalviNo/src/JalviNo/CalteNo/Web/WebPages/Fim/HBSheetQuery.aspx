<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HBSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.HBSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
