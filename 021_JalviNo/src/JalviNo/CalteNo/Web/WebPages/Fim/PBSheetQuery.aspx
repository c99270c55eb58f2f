<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PBSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.PBSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
