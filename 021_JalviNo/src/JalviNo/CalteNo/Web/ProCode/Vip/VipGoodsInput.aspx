<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipGoodsInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoItem" runat="server" />
    <asp:RadioButton ID="rdoCert" runat="server" />
    <uc:UCBaseCode ID="txtVg" runat="server" />
    <uc:UCBaseCode ID="txtGiftCert" runat="server" />
    <input type="text" id="txtCertAmt" runat="server" />
    <asp:TextBox ID="txtBranchList" runat="server" />
    <img id="txtBranchImg" runat="server" alt="" />
    <asp:TextBox ID="txtCount" runat="server" />
    <asp:TextBox ID="txtVipLimitTakeQty" runat="server" />
    <asp:TextBox ID="txtAcc" runat="server" />
    <asp:TextBox ID="txtMoney" runat="server" />
    <uc:UCCalendar ID="txtDate" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:HiddenField ID="hidRefreshid" runat="server" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
