<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Sms_SelectVipNum" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="txtTranMark" runat="server" />
    <asp:TextBox ID="tbxMin" runat="server" />
    <asp:TextBox ID="tbxMax" runat="server" />
    <asp:Label ID="lblBranch" runat="server"></asp:Label>
    <uc:UCBranchNo ID="txtBranch" runat="server" />
    <asp:DropDownList ID="dpVipType" runat="server" />
    <asp:DropDownList ID="dpSex" runat="server" />
    <asp:TextBox ID="txtCard_ID" runat="server" />
    <asp:TextBox ID="txt_acc_min" runat="server" />
    <asp:TextBox ID="txt_acc_max" runat="server" />
    <asp:TextBox ID="txtTel" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvNum" runat="server" OnBind="gvNum_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnSelectAllVip" runat="server" OnClick="btnSelectAllVip_Click" Text="btnSelectAllVip" />
    <asp:Button ID="btnYes" runat="server" OnClick="btnYes_Click" Text="btnYes" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <asp:TextBox ID="hidColorID" runat="server" />
    <asp:TextBox ID="hidColorName" runat="server" />
    <asp:TextBox ID="hidflg" runat="server" />
    <asp:TextBox ID="hidStoreCheckedCards" runat="server" />
</form>
</body>
</html>
