<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RCSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RCSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
