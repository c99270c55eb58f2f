<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_PictureUpload" %>
