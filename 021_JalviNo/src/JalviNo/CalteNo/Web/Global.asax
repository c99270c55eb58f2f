<%@ Application Codebehind="Global.asax.cs" Inherits="JalviNo.CalteNo.Web.Global" Language="C#" %>
