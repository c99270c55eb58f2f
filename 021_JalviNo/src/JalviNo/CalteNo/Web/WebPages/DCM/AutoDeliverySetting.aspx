<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AutoDeliverySetting.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.AutoDeliverySetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
