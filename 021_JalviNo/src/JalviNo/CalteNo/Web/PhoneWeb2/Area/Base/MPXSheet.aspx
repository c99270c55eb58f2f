<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MPXSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Base.MPXSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
