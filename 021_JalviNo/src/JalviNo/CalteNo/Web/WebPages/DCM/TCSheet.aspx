<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TCSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TCSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
