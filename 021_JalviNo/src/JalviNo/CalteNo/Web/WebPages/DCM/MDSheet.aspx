<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MDSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.MDSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
