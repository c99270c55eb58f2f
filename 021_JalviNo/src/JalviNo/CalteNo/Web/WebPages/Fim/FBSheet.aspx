<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FBSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FBSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
