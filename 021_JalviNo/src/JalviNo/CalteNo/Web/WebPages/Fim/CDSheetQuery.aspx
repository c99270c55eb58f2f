<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CDSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.CDSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
