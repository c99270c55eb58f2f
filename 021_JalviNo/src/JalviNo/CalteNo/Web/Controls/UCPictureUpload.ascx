<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCPictureUpload" %>
<asp:Image ID="img_UpPic" runat="server" />
<div id="divDetail" runat="server"></div>
<asp:Image ID="img_UpPic1" runat="server" />
<asp:FileUpload ID="fud_UpPic" runat="server" />
<asp:Button ID="btnUpPic" runat="server" Text="btnUpPic" />
<asp:Button ID="btnDelPic" runat="server" Text="btnDelPic" />
<asp:Button ID="btnUpLogoPic" runat="server" OnClick="btnUpLogoPic_Click" Text="btnUpLogoPic" />
<asp:Button ID="btnlogo" runat="server" OnClick="btnlogo_Click" Text="btnlogo" />
