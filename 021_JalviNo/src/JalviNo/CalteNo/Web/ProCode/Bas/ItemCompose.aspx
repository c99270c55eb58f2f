<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemCompose" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">btnQuery</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidOpenUrl" runat="server" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" />
    <asp:TextBox ID="hidOrder_Status" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="txtComItemNo" runat="server" />
    <asp:DropDownList ID="ddlItemType" runat="server" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound"></tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image1" runat="server" />
    <tc3:GridViewEx ID="gvStandard" runat="server" OnBind="gvStandard_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnSelectRow" runat="server" OnClick="btnSelectRow_Click" Text="btnSelectRow" />
</form>
</body>
</html>
