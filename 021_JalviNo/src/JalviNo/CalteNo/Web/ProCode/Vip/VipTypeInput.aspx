<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipTypeInput" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:TextBox ID="hidItemStr" runat="server" />
    <asp:TextBox ID="hidMultiAccAmt" runat="server" />
    <asp:TextBox ID="hidIsMultiAccAmt" runat="server" />
    <asp:TextBox ID="hidClsDisStr" runat="server" />
    <asp:TextBox ID="hidClsDisIsEdited" runat="server" />
    <asp:TextBox ID="hidClsDisNeedClear" runat="server" />
    <asp:TextBox ID="hidIsEditNull" runat="server" />
    <asp:TextBox ID="hid_sale_way" runat="server" />
    <asp:TextBox ID="hid_price_type" runat="server" />
    <asp:TextBox ID="txtVipTypeId" runat="server" />
    <asp:TextBox ID="txtTypeName" runat="server" />
    <asp:DropDownList ID="ddlSaleWay" runat="server" OnSelectedIndexChanged="ddlSaleWay_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="ddlVipType" runat="server"><asp:ListItem Value="0" Text="请选择" /><asp:ListItem Value="1" Text="会员价1" /><asp:ListItem Value="2" Text="会员价2" /><asp:ListItem Value="3" Text="会员价3" /><asp:ListItem Value="4" Text="会员价4" /><asp:ListItem Value="5" Text="会员价5" /></asp:DropDownList>
    <asp:TextBox ID="txtDiscount" runat="server" />
    <input type="button" id="btnClsDiscount" runat="server" />
    <asp:CheckBox ID="cbxAccFlag" runat="server" />
    <asp:CheckBox ID="cbxSavingFlag" runat="server" />
    <asp:CheckBox ID="cbxItemFlag" runat="server" />
    <asp:TextBox ID="txtAccAmt" runat="server" />
    <asp:CheckBox ID="chkMultiAccAmt" runat="server" />
    <input type="button" id="btnMultiAccAmt" runat="server" />
    <asp:DropDownList ID="ddlQuotaType" runat="server"><asp:ListItem Value="LJ" Text="累计" /></asp:DropDownList>
    <asp:DropDownList ID="ddlBranchClsNo" runat="server" OnSelectedIndexChanged="ddlBranchClsNo_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtSaleAmt" runat="server" />
    <asp:TextBox ID="txtOperID" runat="server" />
    <asp:TextBox ID="txtLimitTimes" runat="server" />
    <asp:TextBox ID="txtOperDate" runat="server" />
    <asp:Label ID="lblStoredDiscountTitle" runat="server"></asp:Label>
    <asp:TextBox ID="txtStoredDiscount" runat="server" />
    <asp:Label ID="lblPercentMark" runat="server"></asp:Label>
    <asp:TextBox ID="txtMomo" runat="server" />
    <input type="button" id="btnItemList" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:TextBox ID="hidSave" runat="server" />
</form>
</body>
</html>
