<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MixedBusinessSetting.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.MixedBusinessSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
