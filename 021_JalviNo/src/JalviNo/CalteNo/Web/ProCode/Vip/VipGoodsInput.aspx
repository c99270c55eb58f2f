<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipGoodsInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员商品</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员商品</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoItem" runat="server" GroupName="rdoGiftType" Text="礼品" />
    <asp:RadioButton ID="rdoCert" runat="server" GroupName="rdoGiftType" Text="礼券" />
    <div>礼品：<uc:UCBaseCode ID="txtVg" runat="server" UCBaseType="ItemNo" /></div>
    <div>礼券：<uc:UCBaseCode ID="txtGiftCert" runat="server" /></div>
    <div>礼券面额：<input type="text" id="txtCertAmt" runat="server" /></div>
    <div>分店：<asp:TextBox ID="txtBranchList" runat="server" /></div>
    <img id="txtBranchImg" runat="server" alt="选择分店" />
    <div>数量：<asp:TextBox ID="txtCount" runat="server" /></div>
    <div>会员限领数量：<asp:TextBox ID="txtVipLimitTakeQty" runat="server" /></div>
    <div>兑换积分：<asp:TextBox ID="txtAcc" runat="server" /></div>
    <div>兑换现金：<asp:TextBox ID="txtMoney" runat="server" /></div>
    <div>有效日期：<uc:UCCalendar ID="txtDate" runat="server" /></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:HiddenField ID="hidRefreshid" runat="server" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
<script type="text/javascript">
    /* After a save: the layer closes and the list that opened it is refreshed (the refresh button its address names
       as refreshid, as 关闭 does). */
    function callClose() {
        var id = new URLSearchParams(location.search).get('refreshid') || 'refreshid';
        parent.close();
        try { parent.document.getElementById(id).click(); } catch (e) { parent.location.href = parent.location.href; }
    }
</script>
</form>
</body>
</html>
