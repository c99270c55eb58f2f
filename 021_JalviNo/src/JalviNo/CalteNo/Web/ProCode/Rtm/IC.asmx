<%@ WebService Language="C#" Class="ICService" %>
