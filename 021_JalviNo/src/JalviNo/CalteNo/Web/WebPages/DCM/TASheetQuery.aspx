<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TASheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TASheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
