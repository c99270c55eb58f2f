<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCTime" %>
<input type="text" id="txtBeginTime" runat="server" />
<table><tr><td id="tdEnd" runat="server"></td></tr></table>
<input type="text" id="txtEndTime" runat="server" />
