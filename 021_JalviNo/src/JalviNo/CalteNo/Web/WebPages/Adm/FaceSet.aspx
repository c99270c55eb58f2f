<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaceSet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.FaceSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
