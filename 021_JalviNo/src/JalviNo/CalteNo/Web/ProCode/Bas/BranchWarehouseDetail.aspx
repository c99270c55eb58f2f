<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BranchWarehouseDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtbranch_no" runat="server" />
    <asp:TextBox ID="txtbranch_name" runat="server" />
    <asp:DropDownList ID="ddltrade_type" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCss_option_SelectChanged"><asp:ListItem Value="0">自营</asp:ListItem><asp:ListItem Value="1">加盟</asp:ListItem><asp:ListItem Value="2">代理</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">仓库</asp:ListItem><asp:ListItem Value="6">试用品仓</asp:ListItem><asp:ListItem Value="8">加盟门店</asp:ListItem><asp:ListItem Value="9">9</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddlprice_option" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddlprice_option_SelectChanged" />
    <asp:TextBox ID="txtprice_ratio" runat="server" />
    <asp:DropDownList ID="ddlArea" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlArea_option_SelectChanged" />
    <asp:TextBox ID="htxtAreaNo" runat="server" />
    <asp:TextBox ID="txtbranch_man" runat="server" />
    <asp:DropDownList ID="ddlBranchPrice" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchPrice_option_SelectChanged" />
    <asp:TextBox ID="txtTel" runat="server" />
    <asp:DropDownList ID="ddlApplyGoodsBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlApplyGoodsBranch_option_SelectChanged" />
    <asp:TextBox ID="txtZip" runat="server" />
    <asp:TextBox ID="txtarea" runat="server" />
    <asp:CheckBox ID="chkIsVipOnly" runat="server" />
    <asp:TextBox ID="txtEmail" runat="server" />
    <asp:Label ID="lblFee" runat="server"></asp:Label>
    <asp:TextBox ID="txtChannelFee" runat="server" />
    <asp:TextBox ID="txtoperNum" runat="server" />
    <asp:Label ID="lblMaxOnlineCount" runat="server"></asp:Label>
    <asp:TextBox ID="txtMaxOnlineCount" runat="server" />
    <asp:CheckBox ID="cbxIsSupcust" runat="server" />
    <asp:Label ID="lblBranchHeader" runat="server"></asp:Label>
    <asp:DropDownList ID="DDLBranchHeader" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchHeader_option_SelectChanged" />
    <asp:Label ID="lblSavChainMode" runat="server"></asp:Label>
    <asp:CheckBox ID="cbxSelfSav" runat="server" />
    <asp:TextBox ID="txtFax" runat="server" />
    <asp:Label ID="lblCreditAmt" runat="server"></asp:Label>
    <asp:TextBox ID="txtCreditAmt" runat="server" />
    <asp:TextBox ID="txtaddress" runat="server" />
    <asp:CheckBox ID="chkAutoAgreeSelfPur" runat="server" />
    <asp:CheckBox ID="chkIsClose" runat="server" />
    <asp:CheckBox ID="chkCloseStore" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkNewItemAutoJoin" runat="server" />
    <asp:CheckBox ID="ckbBranchPay" runat="server" />
    <asp:TextBox ID="hidChangeBranchPay" runat="server" />
    <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtUpBranch" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" />
    <asp:CheckBox ID="cbxAdd" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnInsert_Click" Text="btnSave" />
    <asp:TextBox ID="hidBranchNo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnExit" runat="server" OnClick="btnExit_Click" Text="btnExit" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
