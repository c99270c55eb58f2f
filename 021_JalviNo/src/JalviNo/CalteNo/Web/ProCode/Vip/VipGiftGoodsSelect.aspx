<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipGiftGoodsSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtPItemNo" runat="server" />
    <asp:TextBox ID="txtPSubno" runat="server" />
    <asp:Button ID="btnPQuery" runat="server" OnClick="btnPQuery_Click" Text="btnPQuery" />
    <uc:UCBaseCode ID="ucPCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucPBrand" runat="server" UCBaseType="TrandMark" />
    <tc3:GridViewEx ID="gvItemCls" runat="server" OnBind="gvItemCls_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="txtPStartDate" runat="server" />
    <asp:TextBox ID="txtPEndDate" runat="server" />
    <asp:TextBox ID="txtPNum" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidItemNO" runat="server" />
</form>
</body>
</html>
