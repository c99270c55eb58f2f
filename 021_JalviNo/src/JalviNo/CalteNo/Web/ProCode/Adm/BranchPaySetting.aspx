<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_BranchPaySetting" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    <asp:Button ID="Button1" runat="server" Text="Button1" />
    <asp:TextBox ID="txtShopno" runat="server" />
    <asp:CheckBox ID="ckSpayFaceFirst" runat="server" OnCheckedChanged="ckSpayFaceFirst_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtPayName" runat="server" />
    <asp:RadioButton ID="rdoZfb1" runat="server" GroupName="rdoZfb" />
    <asp:RadioButton ID="rdoZfb2" runat="server" GroupName="rdoZfb" />
    <asp:CheckBox ID="UseAliPayAuthorization" runat="server" />
    <asp:TextBox ID="txtPartnerID" runat="server" />
    <asp:TextBox ID="txtMD5KEY" runat="server" />
    <asp:TextBox ID="txtAppID" runat="server" />
    <asp:TextBox ID="txtPrivateKey" runat="server" />
    <asp:TextBox ID="txtPublicKey" runat="server" />
    <asp:DropDownList ID="ddlDisMode" runat="server" />
    <asp:TextBox ID="txtWGZH" runat="server" />
    <asp:TextBox ID="txtWSHH" runat="server" />
    <asp:TextBox ID="txtWZSHH" runat="server" />
    <asp:TextBox ID="txtFaceAppId" runat="server" />
    <asp:TextBox ID="txtWAPI" runat="server" />
    <asp:TextBox ID="txtWAddr" runat="server" />
    <div id="Div6" runat="server"></div>
    <div id="Div8" runat="server"></div>
    <asp:TextBox ID="txtSYZappid" runat="server" />
    <asp:TextBox ID="txtAppsecret" runat="server" />
    <asp:TextBox ID="txtOpenid" runat="server" />
    <div id="Div9" runat="server"></div>
    <div id="Div10" runat="server"></div>
    <asp:TextBox ID="txtKEY" runat="server" />
    <asp:TextBox ID="txtMD5KEYNew" runat="server" />
    <asp:TextBox ID="txtYZFSHH" runat="server" />
    <asp:CheckBox ID="cbxISYZFPrint" runat="server" />
    <asp:TextBox ID="txtYZFPrintNum" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
</form>
</body>
</html>
