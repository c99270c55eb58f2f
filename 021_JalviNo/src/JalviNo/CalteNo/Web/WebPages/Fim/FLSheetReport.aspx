<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FLSheetReport.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FLSheetReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
