<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Stm_RptBranchStockQuery" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>门店库存查询</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店库存查询</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnReturn" runat="server">返回</button>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image3" runat="server" />
    <uc:UCBranchNo ID="ucWarehouse" runat="server" />
    <uc:UCBaseCode ID="ucItemCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucTrandMark" runat="server" UCBaseType="TrandMark" />
    <div>增加区域：<uc:UCBaseCode ID="txtBranchArea" runat="server" UCBaseType="BranchArea" /></div>
    <asp:TextBox ID="txtShowItem" runat="server" />
    <asp:Button ID="btnNO" runat="server" Text="btnNO" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <asp:ImageButton ID="imgBtnItem" runat="server" />
    <asp:TextBox ID="txtItemName" runat="server" />
    <asp:TextBox ID="txtShowItemSubNo" runat="server" />
    <asp:Button ID="btnSubNO" runat="server" Text="btnSubNO" />
    <asp:TextBox ID="txtItemSubno" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" />
    <asp:TextBox ID="txtItemSubName" runat="server" />
    <uc:UCBaseCode ID="ucSupplier" runat="server" UCBaseType="Supplier" />
</form>
</body>
</html>
