<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCOperDateWithTime" %>
<input type="text" id="txtBeginDate" runat="server" />
<input type="text" id="txtEndDate" runat="server" />
<asp:RadioButtonList ID="dpTotalDate" runat="server" />
