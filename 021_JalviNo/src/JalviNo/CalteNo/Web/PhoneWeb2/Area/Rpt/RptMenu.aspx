<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptMenu.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Rpt.RptMenu" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>报表</title></head>
<body>
    <h3>报表</h3>
</body>
</html>
