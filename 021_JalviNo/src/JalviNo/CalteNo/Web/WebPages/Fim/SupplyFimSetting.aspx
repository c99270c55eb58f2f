<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SupplyFimSetting.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.SupplyFimSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
