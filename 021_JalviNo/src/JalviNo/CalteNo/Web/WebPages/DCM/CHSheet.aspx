<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CHSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.CHSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
