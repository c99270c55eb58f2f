<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FBSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FBSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
