<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RVSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RVSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
