<%@ WebService Language="C#" Class="JalviNo.CalteNo.Web.QueueCallService" %>
