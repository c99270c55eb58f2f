<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipScoreRuleSheet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">btnQuery</button>
    <button type="button" id="btnInsert" runat="server">btnInsert</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">btnCopy</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnApprove" runat="server" OnServerClick="btnApprove_Click">btnApprove</button>
    <button type="button" id="btnStop" runat="server" OnServerClick="btnStop_Click">btnStop</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" />
    <uc:UCBaseCode ID="txtOperID" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:RadioButtonList ID="rblApproveFlag" runat="server" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound"></tc3:GridViewEx>
</form>
</body>
</html>
