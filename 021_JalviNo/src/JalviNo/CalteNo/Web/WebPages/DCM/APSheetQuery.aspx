<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="APSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.APSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
