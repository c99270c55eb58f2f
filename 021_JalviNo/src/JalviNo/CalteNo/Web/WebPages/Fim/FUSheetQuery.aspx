<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FUSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FUSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
