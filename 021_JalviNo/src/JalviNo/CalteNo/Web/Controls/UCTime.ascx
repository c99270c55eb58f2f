<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCTime" %>
<table><tr><td>
<input type="text" id="txtBeginTime" runat="server" />
</td>
<td id="tdEnd" runat="server">
至
<input type="text" id="txtEndTime" runat="server" />
</td></tr></table>
