<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MenuSetting.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.MenuSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
