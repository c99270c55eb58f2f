<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IntelligentDistribution.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.IntelligentDistribution" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
