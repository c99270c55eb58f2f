<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipInfoAllUpdate" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:TextBox ID="note" runat="server" />
    <asp:RadioButton ID="rd20" runat="server" />
    <asp:RadioButton ID="rd21" runat="server" />
    <asp:RadioButton ID="rd22" runat="server" />
    <asp:RadioButton ID="rd23" runat="server" />
    <asp:RadioButton ID="rd30" runat="server" />
    <asp:RadioButton ID="rd31" runat="server" />
    <asp:RadioButton ID="rd32" runat="server" />
    <asp:RadioButton ID="rd33" runat="server" />
    <asp:TextBox ID="txtAmountGreater" runat="server" />
    <asp:TextBox ID="txtAmountLess" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtGuaZhang" runat="server" />
    <asp:TextBox ID="txtIntegralValidity" runat="server" />
    <asp:TextBox ID="txtMobile" runat="server" />
    <asp:TextBox ID="txtPointGreater" runat="server" />
    <uc:UCBaseCode ID="txtSale" runat="server" />
    <uc:UCBaseCode ID="txtSaleman" runat="server" />
    <asp:TextBox ID="txtStoredValidityDate" runat="server" />
    <asp:TextBox ID="txtVipCardId" runat="server" />
    <uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" />
    <asp:Button ID="btn_Integral_twoYear" runat="server" OnClick="btn_Integral_twoYear_Click" Text="btn_Integral_twoYear" />
    <asp:Button ID="btn_Integral_threeYear" runat="server" OnClick="btn_Integral_threeYear_Click" Text="btn_Integral_threeYear" />
    <asp:Button ID="btn_Stored_twoYear" runat="server" OnClick="btn_Stored_twoYear_Click" Text="btn_Stored_twoYear" />
    <asp:Button ID="btn_Stored_threeYear" runat="server" OnClick="btn_Stored_threeYear_Click" Text="btn_Stored_threeYear" />
</form>
</body>
</html>
