<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DZSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.DZSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
