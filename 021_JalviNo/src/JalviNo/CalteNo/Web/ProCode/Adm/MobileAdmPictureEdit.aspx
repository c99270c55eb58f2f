<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_MobileAdmPictureEdit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>轮播图片</title></head>
<body>
<form id="form1" runat="server">
    <h3>轮播图片</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="hidId" runat="server" Style="display: none" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <div>名称：<asp:TextBox ID="txtName" runat="server" /></div>
    <div>排序：<asp:TextBox ID="txtSort" runat="server" /></div>
    <div>位置：<asp:DropDownList ID="ddlPosition" runat="server">
        <asp:ListItem Value="1">图片轮播</asp:ListItem>
        <asp:ListItem Value="2">Banner</asp:ListItem>
        <asp:ListItem Value="3">LOGO</asp:ListItem>
    </asp:DropDownList></div>
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:Image ID="img_UpPic" runat="server" />
    <div>图片路径：<asp:TextBox ID="txtPath" runat="server" /></div>
    <asp:FileUpload ID="fud_UpPic" runat="server" />
    <asp:Button ID="btnUpPic" runat="server" OnClick="btnUpLogoPic_Click" Text="上传图片" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
