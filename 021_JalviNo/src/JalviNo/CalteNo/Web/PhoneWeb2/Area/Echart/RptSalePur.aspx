<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptSalePur.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.RptSalePur" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
