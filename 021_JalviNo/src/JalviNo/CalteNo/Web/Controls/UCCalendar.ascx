<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCCalendar" %>
<table><tr><td>
<input type="text" id="txtBeginDate" runat="server" />
</td>
<td id="tdEnd" runat="server">
至
<input type="text" id="txtEndDate" runat="server" />
</td></tr></table>
