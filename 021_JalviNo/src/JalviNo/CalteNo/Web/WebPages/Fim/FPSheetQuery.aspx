<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FPSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FPSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
