<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipTendItemInput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="lbtnDelete" runat="server" OnServerClick="lbtnDelete_Click">lbtnDelete</button>
    <button type="button" id="btnSave" runat="server">btnSave</button>
    <button type="button" id="btnItems" runat="server">btnItems</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="btnItemSelect" />
    <asp:HiddenField ID="HCardID" runat="server" />
    <asp:HiddenField ID="HCardNO" runat="server" />
    <asp:HiddenField ID="HCardType" runat="server" />
    <tc3:GridViewEx ID="gvTendItemList" runat="server" OnCellEdit="gvTendItemList_CellEdit" OnBind="gvTendItemList_Bind"></tc3:GridViewEx>
    <asp:HiddenField ID="HItemRow" runat="server" />
    <asp:HiddenField ID="HItemNo" runat="server" />
</form>
</body>
</html>
