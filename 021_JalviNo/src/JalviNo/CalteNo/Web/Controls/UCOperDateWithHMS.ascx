<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCOperDateWithHMS" %>
<input type="text" id="txtBeginDate" runat="server" />
<input type="text" id="txtEndDate" runat="server" />
<asp:RadioButtonList ID="dpTotalDate" runat="server" />
