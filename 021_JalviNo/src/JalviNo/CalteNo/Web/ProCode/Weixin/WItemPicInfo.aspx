<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WItemPicInfo" %>
<%@ Register Src="~/Controls/UCPictureUpload.ascx" TagName="UCPictureUpload" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品图片</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品图片</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="pnlData" runat="server"></asp:Panel>
    <asp:Button ID="btn1bigpic" runat="server" Text="大图" />
    <asp:Button ID="btn1smallpic" runat="server" Text="小图" />
    大图：<uc:UCPictureUpload ID="bigImg" runat="server" />
    小图：<uc:UCPictureUpload ID="smallImg" runat="server" />
    <asp:Button ID="btnConfirm" runat="server" OnClick="btnConfirm_Click" Text="确定" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" />
</form>
</body>
</html>
