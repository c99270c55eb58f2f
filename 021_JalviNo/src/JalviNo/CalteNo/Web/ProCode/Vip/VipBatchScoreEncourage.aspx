<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipBatchScoreEncourage" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:CheckBox ID="chkSYJF" runat="server" />
    <asp:CheckBox ID="chkXFJED" runat="server" />
    <asp:CheckBox ID="chkXFJEX" runat="server" />
    <asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <tc3:GridViewEx ID="gvVip" runat="server" OnBind="gvVip_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="hidNum" runat="server" />
    <asp:TextBox ID="hidVipSheet_No" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtCardId" runat="server" />
    <uc:UCBaseCode ID="txtCardType" runat="server" />
    <asp:TextBox ID="txtSYJF" runat="server" />
    <asp:TextBox ID="txtXFJED" runat="server" />
    <asp:TextBox ID="txtXFJEX" runat="server" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="Button1" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
