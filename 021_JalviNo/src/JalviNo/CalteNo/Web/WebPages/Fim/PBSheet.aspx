<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PBSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.PBSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
