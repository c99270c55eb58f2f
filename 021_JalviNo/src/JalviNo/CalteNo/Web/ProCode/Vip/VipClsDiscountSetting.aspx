<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipClsDiscountSetting" %>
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
    <button type="button" id="btnCls" runat="server">btnCls</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:HiddenField ID="HSelectCls" runat="server" />
    <asp:HiddenField ID="HClsDisInfo" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="btnItemSelect" />
    <asp:Button ID="btnItemSave" runat="server" OnClick="btnItemSave_Click" Text="btnItemSave" />
    <tc3:GridViewEx ID="gvClsDiscountList" runat="server" OnCellEdit="gvClsDiscountList_CellEdit"></tc3:GridViewEx>
    <asp:HiddenField ID="HSelectedIndex" runat="server" />
</form>
</body>
</html>
