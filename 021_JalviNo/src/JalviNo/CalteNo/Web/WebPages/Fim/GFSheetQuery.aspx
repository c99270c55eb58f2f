<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GFSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.GFSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
