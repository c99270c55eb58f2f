<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptBranchItemQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptBranchItemQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
