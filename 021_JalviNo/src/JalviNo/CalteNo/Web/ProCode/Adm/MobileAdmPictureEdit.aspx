<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_MobileAdmPictureEdit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="hidId" runat="server" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:TextBox ID="txtName" runat="server" />
    <asp:TextBox ID="txtSort" runat="server" />
    <asp:DropDownList ID="ddlPosition" runat="server" />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:Image ID="img_UpPic" runat="server" />
    <asp:TextBox ID="txtPath" runat="server" />
    <asp:FileUpload ID="fud_UpPic" runat="server" />
    <asp:Button ID="btnUpPic" runat="server" Text="btnUpPic" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:Button ID="btnUpLogoPic" runat="server" OnClick="btnUpLogoPic_Click" Text="btnUpLogoPic" />
</form>
</body>
</html>
