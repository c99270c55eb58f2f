<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkPlanQuery" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnInsert" runat="server" Text="btnInsert" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound"></tc3:GridViewEx>
    <asp:RadioButtonList ID="rblApproveFlag" runat="server"><asp:ListItem Value="" Text="全部" Selected="True" /><asp:ListItem Value="0" Text="未审核" /><asp:ListItem Value="1" Text="已审核" /><asp:ListItem Value="2" Text="已终止" /></asp:RadioButtonList>
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <uc:UCBaseCode ID="txtOperID" runat="server" />
    <asp:TextBox ID="txtPlanName" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="btnCopy" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" Text="btnApprove" />
    <button type="button" id="btnStop" runat="server" onserverclick="btnStop_ServerClick">btnStop</button>
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
