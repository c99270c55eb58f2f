<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RebatePlanQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RebatePlanQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
