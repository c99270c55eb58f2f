<%@ WebService Language="C#" Class="PosService" %>
