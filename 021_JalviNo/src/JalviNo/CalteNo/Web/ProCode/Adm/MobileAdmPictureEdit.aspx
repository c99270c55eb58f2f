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
    <asp:TextBox ID="txtName" runat="server" />
    <asp:TextBox ID="txtSort" runat="server" />
    <asp:DropDownList ID="ddlPosition" runat="server" />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:Image ID="img_UpPic" runat="server" />
    <asp:TextBox ID="txtPath" runat="server" />
    <asp:FileUpload ID="fud_UpPic" runat="server" />
    <asp:Button ID="btnUpPic" runat="server" Text="上一步" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:Button ID="btnUpLogoPic" runat="server" OnClick="btnUpLogoPic_Click" Text="上一步" />
</form>
</body>
</html>
