<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_BranchZfb" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>门店支付宝设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店支付宝设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:HiddenField ID="HCardID" runat="server" />
    <asp:HiddenField ID="HCardNO" runat="server" />
    <asp:HiddenField ID="HCardType" runat="server" />
    <tc3:GridViewEx ID="gvTendItemList" runat="server" OnCellEdit="gvTendItemList_CellEdit" OnBind="gvTendItemList_Bind"></tc3:GridViewEx>
    <asp:HiddenField ID="HItemRow" runat="server" />
    <asp:HiddenField ID="HItemNo" runat="server" />
</form>
</body>
</html>
