<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipBranchSaveSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <button type="button" id="btnInsert" runat="server">btnInsert</button>
    <button type="button" id="btnModify" runat="server">btnModify</button>
    <button type="button" id="btnDelete" runat="server">btnDelete</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:Image ID="Image8" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" OnBind="gvVipRecharge_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="btnGetData" />
    <asp:HiddenField ID="HFlowID" runat="server" />
    <uc:UCBaseCode ID="txtBranchList" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtEndAmt" runat="server" />
    <asp:TextBox ID="txtBeginDate" runat="server" />
    <asp:TextBox ID="txtEndDate" runat="server" />
    <asp:DropDownList ID="ddlGrantType" runat="server" />
</form>
</body>
</html>
