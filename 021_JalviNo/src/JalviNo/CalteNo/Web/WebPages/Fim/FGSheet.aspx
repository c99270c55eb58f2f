<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FGSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FGSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
