<%@ WebService Language="C#" Class="LicenseService" %>
