<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TISheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TISheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
