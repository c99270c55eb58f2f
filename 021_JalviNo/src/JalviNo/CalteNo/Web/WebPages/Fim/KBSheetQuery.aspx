<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KBSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.KBSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
