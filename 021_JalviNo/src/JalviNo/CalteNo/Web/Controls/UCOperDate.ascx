<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCOperDate" %>
<table><tr><td>
<input type="text" id="txtBeginDate" runat="server" onfocus="new WdatePicker(this,'%Y-%M-%D',false,'whyGreen');" />
至
<input type="text" id="txtEndDate" runat="server" onfocus="new WdatePicker(this,'%Y-%M-%D',false,'whyGreen');" />
</td>
<td id="TDdpTotalDate" runat="server">
<asp:RadioButtonList ID="dpTotalDate" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="dpTotalDate_TextChanged"><asp:ListItem>今天</asp:ListItem><asp:ListItem>昨天</asp:ListItem><asp:ListItem>本周</asp:ListItem><asp:ListItem>上周</asp:ListItem><asp:ListItem>本月</asp:ListItem><asp:ListItem>上月</asp:ListItem><asp:ListItem>本季</asp:ListItem><asp:ListItem>上季</asp:ListItem><asp:ListItem>今年</asp:ListItem><asp:ListItem>去年</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
