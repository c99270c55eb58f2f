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
    <button type="button" id="btnReturn" runat="server">返回</button>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image3" runat="server" />
    <uc:UCBranchNo ID="ucWarehouse" runat="server" />
    <uc:UCBaseCode ID="ucTrandMark" runat="server" UCBaseType="TrandMark" />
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
    <uc:UCOperDate ID="txtOperDate" runat="server" />
</form>
</body>
</html>
