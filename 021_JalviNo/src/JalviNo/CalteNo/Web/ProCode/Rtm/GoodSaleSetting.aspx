<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_GoodSaleSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" />
    <asp:TextBox ID="hidBFNO" runat="server" />
    <asp:TextBox ID="hidBFFileName" runat="server" />
    <input type="button" id="hidBFAdd" runat="server" OnServerClick="hidBFAdd_Click" />
    <asp:TextBox ID="hidBFExistNames" runat="server" />
    <asp:RadioButton ID="rdoGoodSaleSetY" runat="server" GroupName="rdoGoodSaleSet" />
    <asp:RadioButton ID="rdoGoodSaleSetN" runat="server" GroupName="rdoGoodSaleSet" />
    <asp:TextBox ID="txtDays" runat="server" />
    <asp:TextBox ID="txtTop" runat="server" />
    <asp:Button ID="btnAuto" runat="server" OnClick="btnAuto_Click" Text="btnAuto" />
    <asp:Button ID="btnAddfBF" runat="server" Text="btnAddfBF" />
    <asp:Button ID="btnDelBF" runat="server" Text="btnDelBF" />
    <tc3:GridViewEx ID="gvBF" runat="server" OnCellEdit="gvBF_CellEdit"></tc3:GridViewEx>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="btnItemSelect" />
</form>
</body>
</html>
