<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CHSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.CHSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
