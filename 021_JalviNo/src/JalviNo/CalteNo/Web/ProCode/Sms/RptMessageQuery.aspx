<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Sms_RptMessageQuery" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">btnQuery</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnSend" runat="server">btnSend</button>
    <asp:Image ID="Image3" runat="server" />
    <uc:UCOperDate ID="ucDate" runat="server" />
    <asp:TextBox ID="txtPhoneNum" runat="server" />
    <uc:UCBranchNo ID="txtBranch" runat="server" />
    <asp:DropDownList ID="ddlstatus" runat="server" />
    <asp:RadioButtonList ID="rdbType" runat="server" OnSelectedIndexChanged="rdbType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:Image ID="Image4" runat="server" />
    <asp:CheckBox ID="chkAll" runat="server" OnCheckedChanged="chkAll_CheckedChanged" AutoPostBack="True" />
    <tc3:GridViewEx ID="gvMess" runat="server" OnBind="gvMess_Bind" OnRowDataBound="gvMess_OnRowDataBound"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvMess1" runat="server"></tc3:GridViewEx>
    <asp:Button ID="btnSendMessage" runat="server" OnClick="btnSendMessage_Click" Text="btnSendMessage" />
</form>
</body>
</html>
