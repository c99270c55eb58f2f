<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BasItemPic" %>
<%@ Register Src="~/Controls/UCPictureUpload.ascx" TagName="UCPictureUpload" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCPictureUpload ID="upLoadImg" runat="server" />
</form>
</body>
</html>
