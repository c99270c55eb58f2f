<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MVipInfo.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.MVipInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
