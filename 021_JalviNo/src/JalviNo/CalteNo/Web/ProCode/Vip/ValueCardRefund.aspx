<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_ValueCardRefund" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>储值退款</title></head>
<body>
<form id="form1" runat="server">
    <h3>储值退款</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <div>会员ID：<asp:TextBox ID="cardid" runat="server" /></div>
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="查询" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="反充值" />
    <asp:Button ID="hidPayBack" runat="server" OnClick="hidPayBack_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidFlowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidVipMakeBranch" runat="server" Style="display: none" />
    <div>反充金额：<asp:TextBox ID="recharge_amt" runat="server" OnTextChanged="recharge_amt_TextChanged" AutoPostBack="True" /></div>
    <div>付款方式：<asp:DropDownList ID="ddlPayType" runat="server" /></div>
    <div>实退金额：<asp:TextBox ID="pay_amt" runat="server" /></div>
    <asp:TextBox ID="hidZfbPayAmt" runat="server" Style="display: none" />
    <div>营业员：<uc:UCBaseCode ID="txtSaleman" runat="server" UCBaseType="Sale" /></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <div id="divList">
    <tc3:GridViewEx ID="gvList" runat="server" AutoGenerateColumns="False" OnBind="gvList_Bind">
        <Columns>
            <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员ID" />
            <tc3:BoundFieldEx ColName="flow_no" DataField="flow_no" HeaderText="充值单号" />
            <tc3:BoundFieldEx ColName="ope_date" DataField="ope_date" HeaderText="充值时间" />
            <tc3:BoundFieldEx ColName="consum_amt" DataField="consum_amt" HeaderText="充值金额" />
            <tc3:BoundFieldEx ColName="real_amt" DataField="real_amt" HeaderText="实付金额" />
            <tc3:BoundFieldEx ColName="remain_amt" DataField="remain_amt" HeaderText="充值后余额" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="专项类型" />
            <tc3:BoundFieldEx ColName="oper_des" DataField="oper_des" HeaderText="专项名称" />
            <tc3:BoundFieldEx ColName="specsav_flag" DataField="specsav_flag" HeaderText="专项储值" />
            <tc3:BoundFieldEx ColName="spec_amt" DataField="consum_amt" HeaderText="专项金额" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
            <tc3:TemplateFieldEx ColName="spec_check_flag" HeaderText="专项限制"><ItemTemplate></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:TemplateFieldEx ColName="spec_check_items" HeaderText="专项限制项目"><ItemTemplate></ItemTemplate></tc3:TemplateFieldEx>
        </Columns>
    </tc3:GridViewEx>
    </div>
    <div>会员ID：<asp:TextBox ID="card_id" runat="server" /></div>
    <div>会员卡号：<asp:TextBox ID="card_no" runat="server" /></div>
    <div>会员等级：<asp:TextBox ID="card_type" runat="server" /></div>
    <div id="vip_name_hiddenshow" style="display: none">姓名：<asp:TextBox ID="vip_name" runat="server" /></div>
    <div id="vip_name_show">姓名：<asp:TextBox ID="vip_name_hidden" runat="server" /></div>
    <div id="vip_tel_hiddenshow" style="display: none">电话：<asp:TextBox ID="vip_tel" runat="server" /></div>
    <div id="vip_tel_show">电话：<asp:TextBox ID="vip_tel_hidden" runat="server" /></div>
    <div id="mobile_hiddenshow" style="display: none">手机：<asp:TextBox ID="mobile" runat="server" /></div>
    <div id="mobile_show">手机：<asp:TextBox ID="mobile_hidden" runat="server" /></div>
    <div>卡状态：<asp:TextBox ID="card_status" runat="server" /></div>
    <div>限用次数：<asp:TextBox ID="use_num" runat="server" /></div>
    <div>储值余额：<asp:TextBox ID="residual_amt" runat="server" /></div>
    <div>当前积分：<asp:TextBox ID="now_acc_num" runat="server" /></div>
    <input type="hidden" id="hidSpec" runat="server" />
    <input type="hidden" id="txtvip_type" runat="server" />
    <asp:TextBox ID="hidPrintModel" runat="server" Style="display: none" />
    <asp:Button ID="btnPosCardPrint" runat="server" OnClick="btnPosCardPrint_Click" Text="打印反充值凭证" Style="display: none" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="未查询到有效会员" Style="display: none" />
</form>
</body>
</html>
