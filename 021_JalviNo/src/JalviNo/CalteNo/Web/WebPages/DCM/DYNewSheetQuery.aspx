<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DYNewSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DYNewSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
