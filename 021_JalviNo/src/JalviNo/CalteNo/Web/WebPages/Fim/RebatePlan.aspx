<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RebatePlan.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RebatePlan" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
