<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptExpiredOrderQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Wsm.RptExpiredOrderQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
