<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CPSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.CPSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
