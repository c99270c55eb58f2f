<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CacheManage.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.CacheManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
