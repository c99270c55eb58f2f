<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptItemQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Rpt.RptItemQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
