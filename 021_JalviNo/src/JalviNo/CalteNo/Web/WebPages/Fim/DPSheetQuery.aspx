<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DPSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.DPSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
