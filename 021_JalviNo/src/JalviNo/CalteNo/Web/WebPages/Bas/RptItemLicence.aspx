<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptItemLicence.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptItemLicence" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
