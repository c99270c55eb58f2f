<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TOSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TOSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
