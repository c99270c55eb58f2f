<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptDirectDeliveryDetailQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptDirectDeliveryDetailQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
