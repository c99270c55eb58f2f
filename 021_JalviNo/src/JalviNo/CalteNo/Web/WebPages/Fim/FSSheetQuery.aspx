<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FSSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FSSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
