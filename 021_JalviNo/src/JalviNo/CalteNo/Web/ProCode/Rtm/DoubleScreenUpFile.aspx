<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DoubleScreenUpFile" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>播放文件</title></head>
<body>
<form id="form1" runat="server">
    <h3>播放文件</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    适用分店：<uc:UCBaseCode ID="txtTo" runat="server" UCBaseType="BranchList" />
    播放文件：<asp:FileUpload ID="FileUploadBF" runat="server" />
    <asp:TextBox ID="hidBFExistNames" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsModify" runat="server" Style="display: none" />
    <input type="button" id="btnUpload" runat="server" OnServerClick="btnUpload_ServerClick" value="上传" />
    <asp:Button ID="btnBFClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
</form>
</body>
</html>
