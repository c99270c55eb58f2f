<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipDaySet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="radVipDayY" runat="server" GroupName="radVipDay" OnCheckedChanged="radVipDay_OnCheckedChaged" AutoPostBack="True" />
    <asp:RadioButton ID="radVipDayN" runat="server" GroupName="radVipDay" OnCheckedChanged="radVipDay_OnCheckedChaged" AutoPostBack="True" />
    <asp:RadioButton ID="radDiscount1" runat="server" GroupName="radDiscount" OnCheckedChanged="radDiscount_OnCheckedChaged" AutoPostBack="True" />
    <asp:DropDownList ID="ddlDay" runat="server" />
    <asp:RadioButton ID="radDiscount2" runat="server" GroupName="radDiscount" OnCheckedChanged="radDiscount_OnCheckedChaged" AutoPostBack="True" />
    <asp:TextBox ID="txtVipDayVal" runat="server" />
    <asp:Button ID="btnVipDayVal" runat="server" Text="btnVipDayVal" />
    <asp:TextBox ID="txtVipTypeList" runat="server" />
    <asp:Button ID="btnVipType" runat="server" Text="btnVipType" />
    <tc3:GridViewEx ID="gvClsList" runat="server" OnBind="gvClsList_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="hidCls" runat="server" />
    <asp:TextBox ID="hidClsName" runat="server" />
    <asp:HiddenField ID="hidGoodsSelectRowID" runat="server" />
    <asp:Button ID="btnCls" runat="server" OnClick="btnCls_Click" Text="btnCls" />
    <asp:Button ID="btnAllCls" runat="server" Text="btnAllCls" />
    <asp:Button ID="btnSelCls" runat="server" Text="btnSelCls" />
    <asp:Button ID="btnClsDelete" runat="server" OnClick="btnClsDelete_Click" Text="btnClsDelete" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnCancel" runat="server" Text="btnCancel" />
</form>
</body>
</html>
