<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZSystemSetting" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>有赞设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>有赞设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    AppID：<asp:TextBox ID="txtAppID" runat="server" />
    AppSecret：<asp:TextBox ID="txtAppSecert" runat="server" />
    门店：<uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
</form>
</body>
</html>
