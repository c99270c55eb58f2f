<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_ValueCardRefund" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:TextBox ID="cardid" runat="server" />
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="btnQ" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="btnAdd" />
    <asp:Button ID="hidPayBack" runat="server" OnClick="hidPayBack_Click" Text="hidPayBack" />
    <asp:TextBox ID="hidFlowId" runat="server" />
    <asp:TextBox ID="hidVipMakeBranch" runat="server" />
    <asp:TextBox ID="recharge_amt" runat="server" OnTextChanged="recharge_amt_TextChanged" AutoPostBack="True" />
    <asp:DropDownList ID="ddlPayType" runat="server" />
    <asp:TextBox ID="pay_amt" runat="server" />
    <asp:TextBox ID="hidZfbPayAmt" runat="server" />
    <uc:UCBaseCode ID="txtSaleman" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="card_id" runat="server" />
    <asp:TextBox ID="card_no" runat="server" />
    <asp:TextBox ID="card_type" runat="server" />
    <asp:TextBox ID="vip_name" runat="server" />
    <asp:TextBox ID="vip_name_hidden" runat="server" />
    <asp:TextBox ID="vip_tel" runat="server" />
    <asp:TextBox ID="vip_tel_hidden" runat="server" />
    <asp:TextBox ID="mobile" runat="server" />
    <asp:TextBox ID="mobile_hidden" runat="server" />
    <asp:TextBox ID="card_status" runat="server" />
    <asp:TextBox ID="use_num" runat="server" />
    <asp:TextBox ID="residual_amt" runat="server" />
    <asp:TextBox ID="now_acc_num" runat="server" />
    <input type="hidden" id="hidSpec" runat="server" />
    <input type="hidden" id="txtvip_type" runat="server" />
    <asp:TextBox ID="hidPrintModel" runat="server" />
    <asp:Button ID="btnPosCardPrint" runat="server" OnClick="btnPosCardPrint_Click" Text="btnPosCardPrint" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="btnZero" />
</form>
</body>
</html>
