<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YDSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.YDSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
