<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptTrySummarize.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptTrySummarize" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
