<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptSalePurFRame.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.RptSalePurFRame" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
