<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DYKTSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DYKTSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
