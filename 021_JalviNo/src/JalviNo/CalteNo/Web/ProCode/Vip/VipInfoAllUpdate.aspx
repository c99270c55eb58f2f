<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipInfoAllUpdate" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员批量修改</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员批量修改</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <div>说明：<asp:TextBox ID="note" runat="server" /></div>
    <asp:RadioButton ID="rd20" runat="server" Text="营业员" />
    <asp:RadioButton ID="rd21" runat="server" Text="挂账信誉额度" />
    <asp:RadioButton ID="rd22" runat="server" Text="积分有效期" />
    <asp:RadioButton ID="rd23" runat="server" Text="储值有效期" />
    <asp:RadioButton ID="rd30" runat="server" Text="剩余积分大于" />
    <asp:RadioButton ID="rd31" runat="server" Text="消费金额大于" />
    <asp:RadioButton ID="rd32" runat="server" Text="消费金额小于" />
    <asp:RadioButton ID="rd33" runat="server" Text="所有卡状态" />
    <div>消费金额大于：<asp:TextBox ID="txtAmountGreater" runat="server" /></div>
    <div>消费金额小于：<asp:TextBox ID="txtAmountLess" runat="server" /></div>
    <div>发卡门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>挂账信誉额度：<asp:TextBox ID="txtGuaZhang" runat="server" /></div>
    <div>积分有效期：<asp:TextBox ID="txtIntegralValidity" runat="server" /></div>
    <div>手机：<asp:TextBox ID="txtMobile" runat="server" /></div>
    <div>剩余积分大于：<asp:TextBox ID="txtPointGreater" runat="server" /></div>
    <div>修改营业员为：<uc:UCBaseCode ID="txtSale" runat="server" UCBaseType="Sale" /></div>
    <div>营业员：<uc:UCBaseCode ID="txtSaleman" runat="server" UCBaseType="Sale" /></div>
    <div>储值有效期：<asp:TextBox ID="txtStoredValidityDate" runat="server" /></div>
    <div>会员ID：<asp:TextBox ID="txtVipCardId" runat="server" /></div>
    <div>会员等级：<uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" /></div>
    <asp:Button ID="btn_Integral_twoYear" runat="server" OnClick="btn_Integral_twoYear_Click" Text="积分两年有效" />
    <asp:Button ID="btn_Integral_threeYear" runat="server" OnClick="btn_Integral_threeYear_Click" Text="积分三年有效" />
    <asp:Button ID="btn_Stored_twoYear" runat="server" OnClick="btn_Stored_twoYear_Click" Text="储值两年有效" />
    <asp:Button ID="btn_Stored_threeYear" runat="server" OnClick="btn_Stored_threeYear_Click" Text="储值三年有效" />
</form>
</body>
</html>
