<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptBranchDY.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptBranchDY" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
