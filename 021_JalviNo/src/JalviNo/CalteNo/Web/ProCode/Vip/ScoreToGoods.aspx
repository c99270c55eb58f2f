<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreToGoods" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="tbStatus" runat="server" />
    <asp:TextBox ID="tbParam" runat="server" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" />
    <asp:TextBox ID="hidItemBatch" runat="server" />
    <asp:Image ID="Image8" runat="server" />
    <div id="sp_basic" runat="server"></div>
    <asp:DropDownList ID="ddlCondition" runat="server" />
    <asp:TextBox ID="txtCondition" runat="server" />
    <asp:HiddenField ID="hidOpenZeroChange" runat="server" />
    <asp:Button ID="hidPayBack" runat="server" OnClick="hidPayBack_Click" Text="hidPayBack" />
    <asp:TextBox ID="hidFlowId" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Button ID="btnScore" runat="server" OnClick="btnScore_Click" Text="btnScore" />
    <asp:TextBox ID="txtPwd" runat="server" />
    <asp:TextBox ID="memo" runat="server" />
    <input type="radio" id="rdoPoint" runat="server" />
    <asp:TextBox ID="score" runat="server" />
    <input type="radio" id="rdoAppointDate" runat="server" />
    <asp:TextBox ID="txtAppointDate" runat="server" />
    <asp:TextBox ID="card_id" runat="server" />
    <asp:TextBox ID="cardtype" runat="server" />
    <asp:TextBox ID="card_no" runat="server" />
    <asp:TextBox ID="card_pwd" runat="server" />
    <asp:TextBox ID="vip_name" runat="server" />
    <asp:TextBox ID="vip_name_hidden" runat="server" />
    <asp:TextBox ID="acc_num" runat="server" />
    <asp:TextBox ID="now_acc_num" runat="server" />
    <asp:TextBox ID="now_acc_num_2" runat="server" />
    <asp:TextBox ID="card_status" runat="server" />
    <input type="checkbox" id="cbGoods" runat="server" />
    <asp:TextBox ID="tbScore" runat="server" />
    <asp:TextBox ID="tbCash" runat="server" />
    <asp:DropDownList ID="ddlPayType" runat="server" />
    <tc3:GridViewEx ID="gvList" runat="server" OnRowDataBound="gvList_RowDataBound" OnCellEdit="gvList_CellEdit"></tc3:GridViewEx>
    <asp:TextBox ID="SelID" runat="server" />
    <asp:TextBox ID="SelItem" runat="server" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="btnZero" />
</form>
</body>
</html>
