<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WItemPicInfo" %>
<%@ Register Src="~/Controls/UCPictureUpload.ascx" TagName="UCPictureUpload" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="pnlData" runat="server"></asp:Panel>
    <asp:Button ID="btn1bigpic" runat="server" Text="btn1bigpic" />
    <asp:Button ID="btn1smallpic" runat="server" Text="btn1smallpic" />
    <uc:UCPictureUpload ID="bigImg" runat="server" />
    <uc:UCPictureUpload ID="smallImg" runat="server" />
    <asp:Button ID="btnConfirm" runat="server" OnClick="btnConfirm_Click" Text="btnConfirm" />
    <asp:Button ID="btnCancel" runat="server" Text="btnCancel" />
</form>
</body>
</html>
