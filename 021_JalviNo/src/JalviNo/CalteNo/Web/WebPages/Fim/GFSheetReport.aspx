<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GFSheetReport.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.GFSheetReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
