<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BranchShDaySet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.BranchShDaySet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
