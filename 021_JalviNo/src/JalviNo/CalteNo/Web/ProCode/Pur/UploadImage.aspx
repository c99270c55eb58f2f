<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Pur_UploadImage" %>
<%@ Register Src="~/Controls/UCPictureUpload.ascx" TagName="UCPictureUpload" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="PageName" runat="server" />
    <asp:HiddenField ID="SaveImgPath" runat="server" />
    <uc:UCPictureUpload ID="upLoadImg" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
<script type="text/javascript">
    /* ControParam is the opener's "button|page-kind box|picture box". */
    function _openerBox(controlParam, i) {
        var id = String(controlParam || '').split('|')[i];
        return id ? Doc.parentModalDialog().document.getElementById(id) : null;
    }
    /* 保存: the uploaded picture's address (and the page's kind) go back to the opener, whose button shows it; the layer closes. */
    function returnImgUrl(pageName, imgUrl, controlParam) {
        var kind = _openerBox(controlParam, 1), img = _openerBox(controlParam, 2), btn = _openerBox(controlParam, 0);
        if (kind) kind.value = pageName;
        if (img) img.value = imgUrl;
        window.close();
        if (btn) btn.click();
    }
    /* 关闭: the layer closes and the opener's close button (CloseBtn) shows the page's picture tab again. */
    function closeWindow(pageName, controlParam, closeBtn) {
        var kind = _openerBox(controlParam, 1), btn = closeBtn ? Doc.parentModalDialog().document.getElementById(closeBtn) : null;
        if (kind) kind.value = pageName;
        window.close();
        if (btn) btn.click();
    }
</script>
</form>
</body>
</html>
