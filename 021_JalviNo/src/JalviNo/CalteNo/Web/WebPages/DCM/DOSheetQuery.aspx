<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DOSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DOSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
