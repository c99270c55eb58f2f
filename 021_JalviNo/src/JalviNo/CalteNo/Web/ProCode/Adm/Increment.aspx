<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Increment" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlItem" runat="server" />
    <table><tr id="trSpecial" runat="server"><td></td></tr></table>
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtSpecialRegInfo" runat="server" />
    <asp:TextBox ID="txtValidateCode" runat="server" />
    <asp:Button ID="btnValidate" runat="server" OnClick="btnValidate_Click" Text="btnValidate" />
</form>
</body>
</html>
