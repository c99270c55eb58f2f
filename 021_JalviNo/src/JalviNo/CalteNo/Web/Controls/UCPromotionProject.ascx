<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCPromotionProject" %>
<asp:TextBox ID="txtShow" runat="server" />
<asp:Button ID="btnNO" runat="server" Text="选择" />
<asp:TextBox ID="txtNO" runat="server" Style="display: none" />
<img id="imgNO" runat="server" alt="" />
<asp:TextBox ID="txtName" runat="server" Style="display: none" />
<asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="hidQuery" Style="display: none" />
<asp:Button ID="btnOpen" runat="server" Text="btnOpen" Style="display: none" />
<asp:TextBox ID="HidRoleId" runat="server" Style="display: none" />
<asp:TextBox ID="HidName" runat="server" Style="display: none" />
