<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargePresentNew" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>充值赠送方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>充值赠送方案</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <button type="button" id="btnInsert" runat="server">新增</button>
    <button type="button" id="btnModify" runat="server">修改</button>
    <button type="button" id="btnDelete" runat="server">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnExit" runat="server">关闭</button>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" AutoGenerateColumns="False" OnBind="gvVipRecharge_Bind">
        <Columns>
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
            <tc3:BoundFieldEx ColName="start_amt" DataField="start_amt" HeaderText="充值金额" />
            <tc3:BoundFieldEx ColName="end_amt" DataField="end_amt" HeaderText="充值金额上限" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="send_amt" DataField="send_amt" HeaderText="赠送金额" />
            <tc3:BoundFieldEx ColName="send_acc" DataField="send_acc" HeaderText="赠送积分" />
            <tc3:BoundFieldEx ColName="send_cnt" DataField="send_cnt" HeaderText="赠送次数" />
            <tc3:BoundFieldEx ColName="Send_Cert_code" DataField="Send_Cert_code" HeaderText="赠送礼券" />
            <tc3:BoundFieldEx ColName="Send_cert_cnt" DataField="Send_cert_cnt" HeaderText="礼券张数" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="HFlowID" runat="server" />
    <div>充值金额：<asp:TextBox ID="txtStartAmt" runat="server" /></div>
    <div>赠送金额：<asp:TextBox ID="txtSendAmt" runat="server" /></div>
    <div>开始日期：<asp:TextBox ID="txtBeginDate" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtEndDate" runat="server" /></div>
    <div>赠送积分：<input type="text" id="txtSendAcc" runat="server" /></div>
    <div id="flCnt" runat="server">赠送次数：</div>
    <input type="text" id="txtSendCnt" runat="server" />
    <div>适用门店：<uc:UCBaseCode ID="txtBranchList" runat="server" UCBaseType="Branch" /></div>
    <div>赠送礼券：<uc:UCBaseCode ID="txtGiftCert" runat="server" /></div>
    <div>礼券张数：<input type="text" id="txtCertAmt" runat="server" /></div>
    <div>赠送礼品：<input type="text" id="txtSendGift" runat="server" /></div>
    <div>礼品数量：<input type="text" id="txtSendGiftCnt" runat="server" /></div>
</form>
</body>
</html>
