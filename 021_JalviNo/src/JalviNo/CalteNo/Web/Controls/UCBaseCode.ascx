<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCBaseCode" %>
<asp:TextBox ID="txtShow" runat="server" />
<asp:Button ID="btnNO" runat="server" Text="btnNO" />
<asp:Button ID="btnProClean" runat="server" Text="btnProClean" />
<asp:Button ID="btnView" runat="server" Text="btnView" />
<asp:TextBox ID="txtNO" runat="server" />
<img id="imgNO" runat="server" alt="" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Button ID="btnOpen" runat="server" Text="btnOpen" />
<asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="hidQuery" />
<asp:TextBox ID="HidBranchType" runat="server" />
