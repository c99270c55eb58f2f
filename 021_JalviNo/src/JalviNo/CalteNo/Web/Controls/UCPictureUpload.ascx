<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCPictureUpload" %>
<asp:Image ID="img_UpPic" runat="server" AlternateText="查看图片" />
<div id="divDetail" runat="server" style="display: none">
<asp:Image ID="img_UpPic1" runat="server" AlternateText="关闭图片" />
</div>
图片：<asp:FileUpload ID="fud_UpPic" runat="server" />
<asp:Button ID="btnUpPic" runat="server" OnClick="btnUpLogoPic_Click" Text="上传" />
<asp:Button ID="btnDelPic" runat="server" OnClick="btnlogo_Click" Text="删除" />
<asp:Button ID="btnUpLogoPic" runat="server" OnClick="btnUpLogoPic_Click" Text="上传" Style="display: none" />
