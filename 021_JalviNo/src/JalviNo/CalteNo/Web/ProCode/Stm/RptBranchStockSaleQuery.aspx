<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Stm_RptBranchStockSaleQuery" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>门店进销存查询</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店进销存查询</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" Style="display: none" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image3" runat="server" />
    <div>仓库：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="BranchStm" /></div>
    <div>品牌：<uc:UCBaseCode ID="ucTrandMark" runat="server" UCBaseType="TrandMark" /></div>
    <div>商品：<asp:TextBox ID="txtShowItem" runat="server" /></div>
    <asp:Button ID="btnNO" runat="server" Text="选择" />
    <div>商品编码：<asp:TextBox ID="txtItemNo" runat="server" /></div>
    <asp:ImageButton ID="imgBtnItem" runat="server" />
    <div>商品名称：<asp:TextBox ID="txtItemName" runat="server" /></div>
    <div>自编码：<asp:TextBox ID="txtShowItemSubNo" runat="server" /></div>
    <asp:Button ID="btnSubNO" runat="server" Text="选择" />
    <div>自编码：<asp:TextBox ID="txtItemSubno" runat="server" /></div>
    <asp:ImageButton ID="ImageButton1" runat="server" />
    <div>名称：<asp:TextBox ID="txtItemSubName" runat="server" /></div>
    <div>日期：<uc:UCOperDate ID="txtOperDate" runat="server" /></div>
</form>
</body>
</html>
