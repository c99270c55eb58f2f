<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCOperDate" %>
<input type="text" id="txtBeginDate" runat="server" />
<input type="text" id="txtEndDate" runat="server" />
<table><tr><td id="TDdpTotalDate" runat="server"></td></tr></table>
<asp:RadioButtonList ID="dpTotalDate" runat="server" />
