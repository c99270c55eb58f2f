<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Increment" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>增值服务</title></head>
<body>
<form id="form1" runat="server">
    <h3>增值服务</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlItem" runat="server" />
    <table><tr id="trSpecial" runat="server"><td></td></tr></table>
    <div>分店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>输入的注册号：<asp:TextBox ID="txtSpecialRegInfo" runat="server" /></div>
    <div>输入的注册号：<asp:TextBox ID="txtValidateCode" runat="server" /></div>
    <asp:Button ID="btnValidate" runat="server" OnClick="btnValidate_Click" Text="btnValidate" />
</form>
</body>
</html>
