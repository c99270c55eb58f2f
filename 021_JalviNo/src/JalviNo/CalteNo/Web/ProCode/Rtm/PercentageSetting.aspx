<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_PercentageSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>提成设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>提成设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFFileName" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFExistNames" runat="server" Style="display: none" />
    <div id="divQuery">
    业务方式：<asp:RadioButton ID="RadioButton1" runat="server" GroupName="rdoDeductType" Text="按商品" />
    <asp:RadioButton ID="RadioButton2" runat="server" GroupName="rdoDeductType" Text="按类别" />
    <asp:RadioButton ID="RadioButton3" runat="server" GroupName="rdoDeductType" Text="按品牌" />
    <asp:RadioButton ID="RadioButton4" runat="server" GroupName="rdoDeductType" OnCheckedChanged="RadioButton4_CheckedChanged" AutoPostBack="True" Text="综合" />
    <br />特价商品优先：<asp:RadioButton ID="RadioButton5" runat="server" GroupName="rdoDeductPriority" Text="是" />
    <asp:RadioButton ID="RadioButton6" runat="server" GroupName="rdoDeductPriority" Text="否" />
    <br />计算比例：<asp:RadioButton ID="rdoCalType1" runat="server" GroupName="rdoCalType" OnCheckedChanged="rdoCalType1_CheckedChanged" AutoPostBack="True" Text="按品牌系列商品" />
    <asp:RadioButton ID="rdoCalType2" runat="server" GroupName="rdoCalType" OnCheckedChanged="rdoCalType2_CheckedChanged" AutoPostBack="True" Text="按商品数量" />
    <asp:CheckBox ID="chkSpecNotT" runat="server" OnCheckedChanged="chkSpecNotT_CheckedChanged" AutoPostBack="True" Text="特价商品不参加" />
    <asp:CheckBox ID="chkVipPriceP" runat="server" Text="VIP价商品参与计算" />
    <asp:CheckBox ID="chkCompon" runat="server" Text="购物券支付不参加" />
    <asp:CheckBox ID="chkSave" runat="server" Text="储值卡支付不参加" />
    <asp:CheckBox ID="chkSpeSave" runat="server" Text="专用储值卡支付不参加" />
    <asp:CheckBox ID="chkVipJf" runat="server" Text="积分支付不参加" />
    <br />销售比例(0到1之间的小数)：<asp:TextBox ID="txtSaleRate" runat="server" />
    <br />方案覆盖模式：<asp:RadioButton ID="rdoCoverByProject" runat="server" GroupName="rdoCover" Text="覆盖方案" />
    <asp:RadioButton ID="rodCoverByDetail" runat="server" GroupName="rdoCover" Text="覆盖折扣" />
    <br />营业员提成方式：<asp:RadioButton ID="rdoAutoCalcY" runat="server" GroupName="rdoAutoCalc" Text="按小时更新提成统计" />
    <asp:RadioButton ID="rdoAutoCalcN" runat="server" GroupName="rdoAutoCalc" Text="结账时即时提成" />
    </div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="Button2" Style="display: none" />
</form>
</body>
</html>
