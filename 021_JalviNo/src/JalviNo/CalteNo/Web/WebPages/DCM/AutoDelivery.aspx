<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AutoDelivery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.AutoDelivery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
