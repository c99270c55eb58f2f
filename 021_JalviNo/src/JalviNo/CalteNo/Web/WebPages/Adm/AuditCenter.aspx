<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AuditCenter.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.AuditCenter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
