<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptDcmProfitSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptDcmProfitSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
