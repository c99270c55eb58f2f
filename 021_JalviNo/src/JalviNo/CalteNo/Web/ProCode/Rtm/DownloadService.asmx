<%@ WebService Language="C#" Class="DownloadService" %>
