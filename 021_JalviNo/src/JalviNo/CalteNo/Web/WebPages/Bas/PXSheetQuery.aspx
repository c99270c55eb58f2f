<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PXSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.PXSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
