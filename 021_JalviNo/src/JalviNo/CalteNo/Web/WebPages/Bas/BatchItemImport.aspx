<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BatchItemImport.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.BatchItemImport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
