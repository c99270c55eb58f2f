<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="单据设置" Inherits="ProCode_Adm_SheetSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>单据设置</h3>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>单据自动保存：<asp:RadioButton ID="rdoSheetAutoSaveY" runat="server" GroupName="rdoSheetAutoSave" Text="是" />
    <asp:RadioButton ID="rdoSheetAutoSaveN" runat="server" GroupName="rdoSheetAutoSave" Text="否" /></div>
    <div>单据保存后提示审核：<asp:RadioButton ID="rdoSheetApproveY" runat="server" GroupName="rdoSheetApprove" Text="启用" />
    <asp:RadioButton ID="rdoSheetApproveN" runat="server" GroupName="rdoSheetApprove" Text="不启用" /></div>
    <div>单据中显示不管理库存商品：<asp:RadioButton ID="rdoShowNonInventoryY" runat="server" GroupName="rdoShowNonInventory" Text="是" />
    <asp:RadioButton ID="rdoShowNonInventoryN" runat="server" GroupName="rdoShowNonInventory" Text="否" /></div>
    <div>单据模板(除模板1外)打印门店(仓库)名称：<asp:RadioButton ID="rdoSheetTitleY" runat="server" GroupName="rdoSheetTitle" Text="启用" />
    <asp:RadioButton ID="rdoSheetTitleN" runat="server" GroupName="rdoSheetTitle" Text="不启用" /></div>
    <div>单据查看增加用户价格及数据权限控制：<asp:RadioButton ID="rodSheetViewControlY" runat="server" GroupName="rodSheetViewControl" Text="启用" />
    <asp:RadioButton ID="rodSheetViewControlN" runat="server" GroupName="rodSheetViewControl" Text="不启用" /></div>
    <div>单据数量金额：<asp:RadioButton ID="rdoQtyAmtY" runat="server" GroupName="rdoQtyAmt" Text="是" />
    <asp:RadioButton ID="rdoQtyAmtN" runat="server" GroupName="rdoQtyAmt" Text="否" /></div>
    <div>隐藏大额单据字符数量：<asp:RadioButton ID="rdoSheetNoShowLargeY" runat="server" AutoPostBack="True" OnCheckedChanged="rdoSheetNoShowLarge_CheckedChanged" GroupName="rdoSheetNoShowLarge" Text="是" />
    <asp:RadioButton ID="rdoSheetNoShowLargeN" runat="server" AutoPostBack="True" OnCheckedChanged="rdoSheetNoShowLarge_CheckedChanged" GroupName="rdoSheetNoShowLarge" Text="否" /></div>
    <div>禁止编辑大额单据数量：<asp:RadioButton ID="rdoEditLargeQtyY" runat="server" GroupName="rdoEditLargeQty" Text="是" />
    <asp:RadioButton ID="rdoEditLargeQtyN" runat="server" GroupName="rdoEditLargeQty" Text="否" /></div>
    <div>后台单据POS打印字体大小：<asp:TextBox ID="txtSheetPosPrintFontSize" runat="server" /></div>
    <div>POS打印显示送货信息：<asp:RadioButton ID="rdoPOSPrintShowSendY" runat="server" GroupName="rdoPOSPrintShowSend" Text="是" />
    <asp:RadioButton ID="rdoPOSPrintShowSendN" runat="server" GroupName="rdoPOSPrintShowSend" Text="否" /></div>
    <div>电子秤条码标识：<asp:TextBox ID="txtFreshNo" runat="server" /></div>
    <div>条码金额精度：<asp:TextBox ID="txtFreshAmt" runat="server" /></div>
    <div>条码重量精度：<asp:TextBox ID="txtFreshWgt" runat="server" /></div>
    <div>条码计数精度：<asp:TextBox ID="txtFreshQty" runat="server" /></div>
    <div>条码格式为“标识+PLU码+重量”：<asp:RadioButton ID="rdoCodeFmtY" runat="server" AutoPostBack="True" OnCheckedChanged="rdoCodeFmt_CheckedChanged" GroupName="rdoCodeFmt" Text="启用" />
    <asp:RadioButton ID="rdoCodeFmtN" runat="server" AutoPostBack="True" OnCheckedChanged="rdoCodeFmt_CheckedChanged" GroupName="rdoCodeFmt" Text="不启用" /></div>
    <div>电子秤条码标识长度：<asp:TextBox ID="txtWgtLen" runat="server" /></div>
    <div>称重商品小计金额小数位后：<asp:TextBox ID="txtWgtxsw" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
</asp:Content>
