<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RPSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RPSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
