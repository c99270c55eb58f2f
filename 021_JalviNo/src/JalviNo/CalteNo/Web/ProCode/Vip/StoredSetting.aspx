<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_StoredSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>储值规则</title></head>
<body>
<form id="form1" runat="server">
    <h3>储值规则</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>计次方案编号自动生成：<asp:RadioButton ID="rdoAutoServerNoY" runat="server" GroupName="rdoAutoServerNo" Text="启用" />
        <asp:RadioButton ID="rdoAutoServerNoN" runat="server" GroupName="rdoAutoServerNo" Text="不启用" /></div>
    <div>允许分店查看其它分店计次信息：<asp:RadioButton ID="rdoJCAllowAllY" runat="server" GroupName="rdoJCAllowAll" Text="启用" />
        <asp:RadioButton ID="rdoJCAllowAllN" runat="server" GroupName="rdoJCAllowAll" Text="不启用" /></div>
    <div>计次消费打印营业员信息：<asp:RadioButton ID="rdoJCConsumePrintSaleManY" runat="server" GroupName="rdoJCConsumePrintSaleMan" Text="启用" />
        <asp:RadioButton ID="rdoJCConsumePrintSaleManN" runat="server" GroupName="rdoJCConsumePrintSaleMan" Text="不启用" /></div>
    <div>预售套餐充值允许自定义充值金额：<asp:RadioButton ID="rdoJCCustomRechargeY" runat="server" GroupName="rdoJCCustomRecharge" Text="启用" />
        <asp:RadioButton ID="rdoJCCustomRechargeN" runat="server" GroupName="rdoJCCustomRecharge" Text="不启用" /></div>
    <div>计次套餐方案允许修改套餐售价：<asp:RadioButton ID="rdoAllowTFCustomSaleY" runat="server" GroupName="rdoAllowTFCustomSale" Text="启用" />
        <asp:RadioButton ID="rdoAllowTFCustomSaleN" runat="server" GroupName="rdoAllowTFCustomSale" Text="不启用" /></div>
    <div>计次消费打印技师信息：<asp:RadioButton ID="rdoJCConsumePrintWorkerY" runat="server" GroupName="rdoJCConsumePrintWorker" Text="启用" />
        <asp:RadioButton ID="rdoJCConsumePrintWorkerN" runat="server" GroupName="rdoJCConsumePrintWorker" Text="不启用" /></div>
    <div>预售套餐允许修改明细消费金额：<asp:RadioButton ID="rdoPresellChangePriceY" runat="server" GroupName="rdoPresellChangePrice" Text="启用" />
        <asp:RadioButton ID="rdoPresellChangePriceN" runat="server" GroupName="rdoPresellChangePrice" Text="不启用" /></div>
    <div>计次消费录入负数可以反冲消费次数：<asp:RadioButton ID="rdoXCreverseY" runat="server" GroupName="rdoXCreverse" Text="启用" />
        <asp:RadioButton ID="rdoXCreverseN" runat="server" GroupName="rdoXCreverse" Text="不启用" /></div>
    <div>计次退剩余方案,套餐时默认退回礼券：<asp:RadioButton ID="rdoJCReturnSHPY" runat="server" GroupName="rdoJCReturnSHP" Text="启用" />
        <asp:RadioButton ID="rdoJCReturnSHPN" runat="server" GroupName="rdoJCReturnSHP" Text="不启用" /></div>
    <div>计次充值、消费、退单完成后立即打印小票：<asp:RadioButton ID="rdoJCAutoPrintY" runat="server" GroupName="rdoJCAutoPrint" Text="启用" />
        <asp:RadioButton ID="rdoJCAutoPrintN" runat="server" GroupName="rdoJCAutoPrint" Text="不启用" /></div>
    <div>服务专版每单必选技师：<asp:RadioButton ID="rdojiciServerTecherY" runat="server" GroupName="rdojiciServerTecher" Text="启用" />
        <asp:RadioButton ID="rdojiciServerTecherN" runat="server" GroupName="rdojiciServerTecher" Text="不启用" /></div>
    <div>服务专版每单必选销售员：<asp:RadioButton ID="rdojiciServerSaleManY" runat="server" GroupName="rdojiciServerSaleMan" Text="启用" />
        <asp:RadioButton ID="rdojiciServerSaleManN" runat="server" GroupName="rdojiciServerSaleMan" Text="不启用" /></div>
    <div>次数使用完的计次方案和过期方案允许退单：<asp:RadioButton ID="rdojiciOutdateReturnSheetNoY" runat="server" GroupName="rdojiciOutdateReturnSheetNo" Text="启用" />
        <asp:RadioButton ID="rdojiciOutdateReturnSheetNoN" runat="server" GroupName="rdojiciOutdateReturnSheetNo" Text="不启用" /></div>
    <div>次数使用完的计次方案和过期方案允许退方案：<asp:RadioButton ID="rdojiciOutdateReturnStordY" runat="server" GroupName="rdojiciOutdateReturnStord" Text="启用" />
        <asp:RadioButton ID="rdojiciOutdateReturnStordN" runat="server" GroupName="rdojiciOutdateReturnStord" Text="不启用" /></div>
    <div>计次退单退次数时退非比例商品的库存：<asp:RadioButton ID="rdoJCReturnNPItemStockY" runat="server" GroupName="rdoJCReturnNPItemStock" Text="启用" />
        <asp:RadioButton ID="rdoJCReturnNPItemStockN" runat="server" GroupName="rdoJCReturnNPItemStock" Text="不启用" /></div>
    <div>前台其他计次消费查询禁止手工输入：<asp:RadioButton ID="RdoJCConsumeQueryY" runat="server" GroupName="RdoJCConsumeQuery" Text="启用" />
        <asp:RadioButton ID="RdoJCConsumeQueryN" runat="server" GroupName="RdoJCConsumeQuery" Text="不启用" /></div>
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</form>
</body>
</html>
