<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCCalendar" %>
<input type="text" id="txtBeginDate" runat="server" />
<table><tr><td id="tdEnd" runat="server"></td></tr></table>
<input type="text" id="txtEndDate" runat="server" />
