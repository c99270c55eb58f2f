<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TCSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TCSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
