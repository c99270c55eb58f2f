<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BranchWarehouseDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分店(仓库)维护</title></head>
<body>
<form id="form1" runat="server">
    <h3>分店(仓库)维护</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    机构编码：<asp:TextBox ID="txtbranch_no" runat="server" />
    机构名称：<asp:TextBox ID="txtbranch_name" runat="server" />
    经营方式：<asp:DropDownList ID="ddltrade_type" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCss_option_SelectChanged"><asp:ListItem Value="0">自营</asp:ListItem><asp:ListItem Value="1">加盟</asp:ListItem><asp:ListItem Value="2">代理</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">仓库</asp:ListItem><asp:ListItem Value="6">试用品仓</asp:ListItem><asp:ListItem Value="8">加盟门店</asp:ListItem><asp:ListItem Value="9">9</asp:ListItem></asp:DropDownList>
    取价方式：<asp:DropDownList ID="ddlprice_option" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddlprice_option_SelectChanged" />
    加价率：<asp:TextBox ID="txtprice_ratio" runat="server" />
    区域：<asp:DropDownList ID="ddlArea" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlArea_option_SelectChanged" />
    <asp:TextBox ID="htxtAreaNo" runat="server" Style="display: none" />
    负责人：<asp:TextBox ID="txtbranch_man" runat="server" />
    参照价格机构：<asp:DropDownList ID="ddlBranchPrice" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchPrice_option_SelectChanged" />
    电话：<asp:TextBox ID="txtTel" runat="server" />
    要货机构：<asp:DropDownList ID="ddlApplyGoodsBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlApplyGoodsBranch_option_SelectChanged" />
    邮编：<asp:TextBox ID="txtZip" runat="server" />
    面积：<asp:TextBox ID="txtarea" runat="server" />
    <asp:CheckBox ID="chkIsVipOnly" runat="server" Text="仅限会员" />
    邮箱：<asp:TextBox ID="txtEmail" runat="server" />
    <asp:Label ID="lblFee" runat="server">通道费率：</asp:Label>
    <asp:TextBox ID="txtChannelFee" runat="server" />
    操作员数量：<asp:TextBox ID="txtoperNum" runat="server" />
    <asp:Label ID="lblMaxOnlineCount" runat="server">最大在线数：</asp:Label>
    <asp:TextBox ID="txtMaxOnlineCount" runat="server" />
    <asp:CheckBox ID="cbxIsSupcust" runat="server" Text="供应商可见" />
    <asp:Label ID="lblBranchHeader" runat="server">上级机构：</asp:Label>
    <asp:DropDownList ID="DDLBranchHeader" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchHeader_option_SelectChanged" />
    <asp:Label ID="lblSavChainMode" runat="server">储值模式：</asp:Label>
    <asp:CheckBox ID="cbxSelfSav" runat="server" Text="独立储值" />
    传真：<asp:TextBox ID="txtFax" runat="server" />
    <asp:Label ID="lblCreditAmt" runat="server">信用额度：</asp:Label>
    <asp:TextBox ID="txtCreditAmt" runat="server" />
    地址：<asp:TextBox ID="txtaddress" runat="server" />
    <asp:CheckBox ID="chkAutoAgreeSelfPur" runat="server" Text="自动同意自采" />
    <asp:CheckBox ID="chkIsClose" runat="server" Text="关闭" />
    <asp:CheckBox ID="chkCloseStore" runat="server" Text="关闭门店" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkNewItemAutoJoin" runat="server" Text="新品自动加入" />
    <asp:CheckBox ID="ckbBranchPay" runat="server" Text="门店付款" />
    <asp:TextBox ID="hidChangeBranchPay" runat="server" Style="display: none" />
    机构属性：<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem></asp:DropDownList>
    所属机构：<asp:TextBox ID="txtUpBranch" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" Style="display: none" />
    <asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnInsert_Click" Text="保存" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" Style="display: none" />
    <asp:Button ID="btnExit" runat="server" OnClick="btnExit_Click" Text="返回" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
