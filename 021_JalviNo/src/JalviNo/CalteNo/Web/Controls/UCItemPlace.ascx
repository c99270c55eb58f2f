<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCItemPlace" %>
<asp:TextBox ID="txtShow" runat="server" />
<asp:Button ID="btnNO" runat="server" Text="btnNO" />
<asp:TextBox ID="txtNO" runat="server" />
<img id="imgNO" runat="server" alt="" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="hidQuery" />
<asp:Button ID="btnOpen" runat="server" Text="btnOpen" />
<asp:TextBox ID="HidRoleId" runat="server" />
<asp:TextBox ID="HidBranch" runat="server" />
