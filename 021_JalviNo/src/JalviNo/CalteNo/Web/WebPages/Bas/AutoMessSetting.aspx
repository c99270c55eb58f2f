<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AutoMessSetting.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.AutoMessSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
