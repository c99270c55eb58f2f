<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ValueTendCardMind" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="lbtnDelete" runat="server" OnServerClick="lbtnDelete_Click">lbtnDelete</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">btnSave</button>
    <button type="button" id="btnItems" runat="server">btnItems</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:Label ID="lblSearch" runat="server"></asp:Label>
    <asp:TextBox ID="txtSearchText" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="btnSearch" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound"></tc3:GridViewEx>
    <asp:Button ID="btnSelectRow" runat="server" OnClick="btnSelectRow_Click" Text="btnSelectRow" />
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="btnItemSelect" />
    <asp:HiddenField ID="HCardID" runat="server" />
    <asp:HiddenField ID="HCardNO" runat="server" />
    <tc3:GridViewEx ID="gvTendItemList" runat="server" OnBind="gvTendItemList_Bind" OnCellEdit="gvTendItemList_CellEdit"></tc3:GridViewEx>
    <asp:HiddenField ID="HItemRow" runat="server" />
</form>
</body>
</html>
