<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FGSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FGSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
