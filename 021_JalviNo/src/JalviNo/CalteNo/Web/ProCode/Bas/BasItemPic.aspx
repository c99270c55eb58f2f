<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BasItemPic" %>
<%@ Register Src="~/Controls/UCPictureUpload.ascx" TagName="UCPictureUpload" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品图片</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品图片</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    商品图片：<uc:UCPictureUpload ID="upLoadImg" runat="server" />
</form>
</body>
</html>
