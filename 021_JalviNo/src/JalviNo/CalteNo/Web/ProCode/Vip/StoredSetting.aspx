<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_StoredSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoAutoServerNoY" runat="server" GroupName="rdoAutoServerNo" />
    <asp:RadioButton ID="rdoAutoServerNoN" runat="server" GroupName="rdoAutoServerNo" />
    <asp:RadioButton ID="rdoJCAllowAllY" runat="server" GroupName="rdoJCAllowAll" />
    <asp:RadioButton ID="rdoJCAllowAllN" runat="server" GroupName="rdoJCAllowAll" />
    <asp:RadioButton ID="rdoJCConsumePrintSaleManY" runat="server" GroupName="rdoJCConsumePrintSaleMan" />
    <asp:RadioButton ID="rdoJCConsumePrintSaleManN" runat="server" GroupName="rdoJCConsumePrintSaleMan" />
    <asp:RadioButton ID="rdoJCCustomRechargeY" runat="server" GroupName="rdoJCCustomRecharge" />
    <asp:RadioButton ID="rdoJCCustomRechargeN" runat="server" GroupName="rdoJCCustomRecharge" />
    <asp:RadioButton ID="rdoAllowTFCustomSaleY" runat="server" GroupName="rdoAllowTFCustomSale" />
    <asp:RadioButton ID="rdoAllowTFCustomSaleN" runat="server" GroupName="rdoAllowTFCustomSale" />
    <asp:RadioButton ID="rdoJCConsumePrintWorkerY" runat="server" GroupName="rdoJCConsumePrintWorker" />
    <asp:RadioButton ID="rdoJCConsumePrintWorkerN" runat="server" GroupName="rdoJCConsumePrintWorker" />
    <asp:RadioButton ID="rdoPresellChangePriceY" runat="server" GroupName="rdoPresellChangePrice" />
    <asp:RadioButton ID="rdoPresellChangePriceN" runat="server" GroupName="rdoPresellChangePrice" />
    <asp:RadioButton ID="rdoXCreverseY" runat="server" GroupName="rdoXCreverse" />
    <asp:RadioButton ID="rdoXCreverseN" runat="server" GroupName="rdoXCreverse" />
    <asp:RadioButton ID="rdoJCReturnSHPY" runat="server" GroupName="rdoJCReturnSHP" />
    <asp:RadioButton ID="rdoJCReturnSHPN" runat="server" GroupName="rdoJCReturnSHP" />
    <asp:RadioButton ID="rdoJCAutoPrintY" runat="server" GroupName="rdoJCAutoPrint" />
    <asp:RadioButton ID="rdoJCAutoPrintN" runat="server" GroupName="rdoJCAutoPrint" />
    <asp:RadioButton ID="rdojiciServerTecherY" runat="server" GroupName="rdojiciServerTecher" />
    <asp:RadioButton ID="rdojiciServerTecherN" runat="server" GroupName="rdojiciServerTecher" />
    <asp:RadioButton ID="rdojiciServerSaleManY" runat="server" GroupName="rdojiciServerSaleMan" />
    <asp:RadioButton ID="rdojiciServerSaleManN" runat="server" GroupName="rdojiciServerSaleMan" />
    <asp:RadioButton ID="rdojiciOutdateReturnSheetNoY" runat="server" GroupName="rdojiciOutdateReturnSheetNo" />
    <asp:RadioButton ID="rdojiciOutdateReturnSheetNoN" runat="server" GroupName="rdojiciOutdateReturnSheetNo" />
    <asp:RadioButton ID="rdojiciOutdateReturnStordY" runat="server" GroupName="rdojiciOutdateReturnStord" />
    <asp:RadioButton ID="rdojiciOutdateReturnStordN" runat="server" GroupName="rdojiciOutdateReturnStord" />
    <asp:RadioButton ID="rdoJCReturnNPItemStockY" runat="server" GroupName="rdoJCReturnNPItemStock" />
    <asp:RadioButton ID="rdoJCReturnNPItemStockN" runat="server" GroupName="rdoJCReturnNPItemStock" />
    <asp:RadioButton ID="RdoJCConsumeQueryY" runat="server" GroupName="RdoJCConsumeQuery" />
    <asp:RadioButton ID="RdoJCConsumeQueryN" runat="server" GroupName="RdoJCConsumeQuery" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
