<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NGSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.NGSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
