<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PXSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.PXSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
