<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptAnalysis.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Main.RptAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分析</title></head>
<body>
    <h3>分析</h3>
</body>
</html>
