<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TNSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TNSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
