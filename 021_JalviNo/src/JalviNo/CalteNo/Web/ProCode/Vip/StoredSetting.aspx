<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_StoredSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoAutoServerNoY" runat="server" />
    <asp:RadioButton ID="rdoAutoServerNoN" runat="server" />
    <asp:RadioButton ID="rdoJCAllowAllY" runat="server" />
    <asp:RadioButton ID="rdoJCAllowAllN" runat="server" />
    <asp:RadioButton ID="rdoJCConsumePrintSaleManY" runat="server" />
    <asp:RadioButton ID="rdoJCConsumePrintSaleManN" runat="server" />
    <asp:RadioButton ID="rdoJCCustomRechargeY" runat="server" />
    <asp:RadioButton ID="rdoJCCustomRechargeN" runat="server" />
    <asp:RadioButton ID="rdoAllowTFCustomSaleY" runat="server" />
    <asp:RadioButton ID="rdoAllowTFCustomSaleN" runat="server" />
    <asp:RadioButton ID="rdoJCConsumePrintWorkerY" runat="server" />
    <asp:RadioButton ID="rdoJCConsumePrintWorkerN" runat="server" />
    <asp:RadioButton ID="rdoPresellChangePriceY" runat="server" />
    <asp:RadioButton ID="rdoPresellChangePriceN" runat="server" />
    <asp:RadioButton ID="rdoXCreverseY" runat="server" />
    <asp:RadioButton ID="rdoXCreverseN" runat="server" />
    <asp:RadioButton ID="rdoJCReturnSHPY" runat="server" />
    <asp:RadioButton ID="rdoJCReturnSHPN" runat="server" />
    <asp:RadioButton ID="rdoJCAutoPrintY" runat="server" />
    <asp:RadioButton ID="rdoJCAutoPrintN" runat="server" />
    <asp:RadioButton ID="rdojiciServerTecherY" runat="server" />
    <asp:RadioButton ID="rdojiciServerTecherN" runat="server" />
    <asp:RadioButton ID="rdojiciServerSaleManY" runat="server" />
    <asp:RadioButton ID="rdojiciServerSaleManN" runat="server" />
    <asp:RadioButton ID="rdojiciOutdateReturnSheetNoY" runat="server" />
    <asp:RadioButton ID="rdojiciOutdateReturnSheetNoN" runat="server" />
    <asp:RadioButton ID="rdojiciOutdateReturnStordY" runat="server" />
    <asp:RadioButton ID="rdojiciOutdateReturnStordN" runat="server" />
    <asp:RadioButton ID="rdoJCReturnNPItemStockY" runat="server" />
    <asp:RadioButton ID="rdoJCReturnNPItemStockN" runat="server" />
    <asp:RadioButton ID="RdoJCConsumeQueryY" runat="server" />
    <asp:RadioButton ID="RdoJCConsumeQueryN" runat="server" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
