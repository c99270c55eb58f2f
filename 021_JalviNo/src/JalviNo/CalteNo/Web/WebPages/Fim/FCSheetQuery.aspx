<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FCSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FCSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
