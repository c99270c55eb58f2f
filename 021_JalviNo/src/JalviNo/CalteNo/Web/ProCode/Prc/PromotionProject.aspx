<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_PromotionProject" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCPromotionProject.ascx" TagName="UCPromotionProject" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">btnQuery</button>
    <button type="button" id="btnInsert" runat="server">btnInsert</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">btnCopy</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnApprove" runat="server" OnServerClick="btnApprove_Click">btnApprove</button>
    <button type="button" id="btnStop" runat="server" OnServerClick="btnStop_Click">btnStop</button>
    <button type="button" id="brnDelay" runat="server" OnServerClick="brnDelay_Click">brnDelay</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <asp:CheckBox ID="chkEndDate" runat="server" />
    <asp:CheckBox ID="IsValidPeriod" runat="server" />
    <uc:UCBranchNo ID="txtBranch" runat="server" />
    <uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" />
    <asp:RadioButtonList ID="rblApproveFlag" runat="server" />
    <uc:UCPromotionProject ID="txtSheetNo" runat="server" />
    <uc:UCBaseCode ID="txtOperID" runat="server" />
    <asp:TextBox ID="txtPlanName" runat="server" />
    <table><tr id="supZtQuery" runat="server"><td></td></tr></table>
    <asp:RadioButtonList ID="rblSupZt" runat="server" />
    <asp:RadioButtonList ID="rblToZt" runat="server" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound"></tc3:GridViewEx>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoD" runat="server" />
    <asp:RadioButton ID="rdoP" runat="server" />
    <asp:RadioButton ID="rdoF" runat="server" />
    <asp:RadioButton ID="rdoALL" runat="server" />
    <asp:RadioButton ID="rdoCLS" runat="server" />
    <asp:RadioButton ID="rdoBRAND" runat="server" />
    <asp:RadioButton ID="rdoITEM" runat="server" />
    <asp:RadioButton ID="rdoDD" runat="server" />
    <asp:RadioButton ID="rdoDA" runat="server" />
    <asp:RadioButton ID="rdoDQ" runat="server" />
    <asp:RadioButton ID="rdoPS" runat="server" />
    <asp:RadioButton ID="rdoPQ" runat="server" />
    <asp:RadioButton ID="rdoPE" runat="server" />
    <asp:RadioButton ID="rdoFS" runat="server" />
    <asp:RadioButton ID="rdoFR" runat="server" />
    <asp:RadioButton ID="rdoFI" runat="server" />
    <asp:RadioButton ID="rdoFG" runat="server" />
    <asp:Button ID="btnScanAdd" runat="server" Text="btnScanAdd" />
    <asp:Button ID="btnBack" runat="server" Text="btnBack" />
</form>
</body>
</html>
