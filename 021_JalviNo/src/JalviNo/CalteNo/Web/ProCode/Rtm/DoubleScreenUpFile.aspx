<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DoubleScreenUpFile" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCBaseCode ID="txtTo" runat="server" />
    <asp:FileUpload ID="FileUploadBF" runat="server" />
    <asp:TextBox ID="hidBFExistNames" runat="server" />
    <asp:TextBox ID="hidIsModify" runat="server" />
    <input type="button" id="btnUpload" runat="server" OnServerClick="btnUpload_ServerClick" />
    <asp:Button ID="btnBFClose" runat="server" Text="btnBFClose" />
</form>
</body>
</html>
