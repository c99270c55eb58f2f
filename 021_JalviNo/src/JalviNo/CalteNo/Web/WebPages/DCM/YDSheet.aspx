<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YDSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.YDSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
