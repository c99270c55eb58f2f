<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptBranchTargetAnalysis.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Rpt.RptBranchTargetAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
