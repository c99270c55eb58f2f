<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemNoUpdate" Title="商品编码修改" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>商品编码修改</h3>
    <asp:Button ID="btnNO" runat="server" Text="选择" OnClientClick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=0', 'dialogWidth=800px;dialogHeight=480px;title=商品选择', 'txtItemNo'); return false;" />
    <asp:Image ID="imgBtnItem" runat="server" />
    修改类型：<asp:RadioButtonList ID="rblUpdType" runat="server" OnSelectedIndexChanged="rblUpdType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="1" Selected="True">货号</asp:ListItem><asp:ListItem Value="2">供应商编码</asp:ListItem></asp:RadioButtonList>
    品名：<asp:TextBox ID="txtItemName" runat="server" />
    新编号：<asp:TextBox ID="txtItemNew" runat="server" />
    原货号：<asp:TextBox ID="txtItemNo" runat="server" OnTextChanged="txtItemNo_TextChanged" AutoPostBack="True" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    商品：<asp:TextBox ID="txtShowItem" runat="server" OnTextChanged="txtShowItem_TextChanged" AutoPostBack="True" />
    原供应商/客户编码：<uc:UCBaseCode ID="txtSupcustNo" runat="server" UCBaseType="SupplierOrCustom" Visible="false" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
</asp:Content>
