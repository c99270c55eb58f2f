<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AuditBaseSet1.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.AuditBaseSet1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
