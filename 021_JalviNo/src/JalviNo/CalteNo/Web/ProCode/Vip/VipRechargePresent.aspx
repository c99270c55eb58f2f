<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargePresent" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>充值赠送方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>充值赠送方案</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div id="is_Show" runat="server">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_ServerClick">修改</button>
    <button type="button" id="btnDelete" runat="server">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnExit" runat="server">关闭</button>
    </div>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>门店：<asp:TextBox ID="txtBranchListSelect" runat="server" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="is_scroll" runat="server"></div>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" AutoGenerateColumns="False" OnBind="gvVipRecharge_Bind" OnRowDataBound="gvVipRecharge_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
            <tc3:BoundFieldEx ColName="viptype_list" DataField="viptype_list" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="start_amt" DataField="start_amt" HeaderText="充值金额" />
            <tc3:BoundFieldEx ColName="end_amt" DataField="end_amt" HeaderText="充值金额上限" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="send_amt" DataField="send_amt" HeaderText="赠送金额" />
            <tc3:BoundFieldEx ColName="send_cnt" DataField="send_cnt" HeaderText="赠送次数" />
            <tc3:BoundFieldEx ColName="acc_type" DataField="acc_type" HeaderText="积分类型" />
            <tc3:BoundFieldEx ColName="send_acc" DataField="send_acc" HeaderText="赠送积分" />
            <tc3:BoundFieldEx ColName="Send_Cert_code" DataField="Send_Cert_code" HeaderText="赠送礼券" />
            <tc3:BoundFieldEx ColName="Send_cert_perqty" DataField="Send_cert_perqty" HeaderText="每次赠送张数" />
            <tc3:BoundFieldEx ColName="Send_cert_cnt" DataField="Send_cert_cnt" HeaderText="礼券赠送次数" />
            <tc3:BoundFieldEx ColName="send_certbag_id" DataField="send_certbag_id" HeaderText="赠送礼包" />
            <tc3:BoundFieldEx ColName="send_certbag_perqty" DataField="send_certbag_perqty" HeaderText="礼包每次数量" />
            <tc3:BoundFieldEx ColName="send_certbag_cnt" DataField="send_certbag_cnt" HeaderText="礼包赠送次数" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
            <tc3:TemplateFieldEx ColName="flow_id" HeaderText="流水号"><ItemTemplate><%# Eval("flow_id") %><asp:HiddenField ID="hidflowid" runat="server" Value='<%# Eval("flow_id") %>' /></ItemTemplate></tc3:TemplateFieldEx>
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="HFlowID" runat="server" />
    <asp:TextBox ID="txtType" runat="server" Style="display: none" />
    <asp:TextBox ID="txtRechargeAmt" runat="server" Style="display: none" />
    <asp:TextBox ID="txtvip_type" runat="server" Style="display: none" />
    <div>充值金额：<asp:TextBox ID="txtStartAmt" runat="server" /></div>
    <div>会员等级：<asp:TextBox ID="txtVipTypeList" runat="server" /></div>
    <asp:Button ID="btnVipType" runat="server" Text="选择" />
    <div>开始日期：<asp:TextBox ID="txtBeginDate" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtEndDate" runat="server" /></div>
    <div>门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>适用门店：<uc:UCBaseCode ID="txtBranchList" runat="server" UCBaseType="Branch" /></div>
    <asp:Button ID="btnSendMoney" runat="server" Text="赠送金额" />
    <asp:Button ID="btnSendAcc" runat="server" Text="赠送积分" />
    <asp:Button ID="btnSendCert" runat="server" Text="赠送礼券" />
    <asp:Button ID="btnSendGiftBag" runat="server" Text="赠送礼包" />
    <asp:Button ID="btnSendItem" runat="server" Text="赠送商品" />
    <asp:Button ID="btnSendJc" runat="server" Text="赠送计次" />
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <div id="divBlocks">
    <div id="divBlock1">
    <div>赠送金额：<asp:TextBox ID="txtSendAmt" runat="server" /></div>
    <div id="flCnt" runat="server"></div>
    <div>赠送次数：<input type="text" id="txtSendCnt" runat="server" /></div>
    </div>
    <div id="divBlock2" style="display: none">
    <div>积分类型：<asp:DropDownList ID="accType" runat="server" /></div>
    <div>赠送积分：<input type="text" id="txtSendAcc" runat="server" /></div>
    </div>
    <div id="divBlock3" style="display: none">
    <div>赠送礼券：<uc:UCBaseCode ID="txtGiftCert" runat="server" /></div>
    <div>礼券面额：<input type="text" id="txtCertAmt" runat="server" /></div>
    <div>每次赠送张数：<input type="text" id="txtSendGift" runat="server" /></div>
    <div>赠送次数：<input type="text" id="txtSendGiftCnt" runat="server" /></div>
    </div>
    <div id="divBlock4" style="display: none">
    <div>赠送礼包：<uc:UCBaseCode ID="txtGiftCertBag" runat="server" /></div>
    <div>每次赠送数量：<input type="text" id="txtSendGiftBagPerQty" runat="server" /></div>
    <div>赠送次数：<input type="text" id="txtSendGiftBagCnt" runat="server" /></div>
    </div>
    <div id="divBlock5" style="display: none">
    <asp:TextBox ID="hidtxtItem" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSendItemCode" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvSendItemList" runat="server" data-selbox="hidSendItemCode" data-selcol="0" OnRowDataBound="gvSendItemList_OnRowDataBound" OnCellEdit="gvSendItemList_CellEdit" OnBind="gvSendItemList_Bind"></tc3:GridViewEx>
    <asp:RadioButton ID="rdoDateRange" runat="server" GroupName="rdoSendDays" Text="指定日期" />
    <div>开始日期：<asp:TextBox ID="txtSendIStartDate" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtSendIEndDate" runat="server" /></div>
    <asp:RadioButton ID="rdoDaysum" runat="server" GroupName="rdoSendDays" Text="按天数" />
    </div>
    <div id="divBlock6" style="display: none">
    <asp:TextBox ID="hidSendJcCode" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvSendJcList" runat="server" OnRowDataBound="gvSendJcList_OnRowDataBound" OnCellEdit="gvSendJcList_CellEdit" OnBind="gvSendJcList_Bind"></tc3:GridViewEx>
    </div>
    </div>
    <asp:Button ID="btnItemAdd" runat="server" OnClick="btnItemAdd_Click" Text="添加商品" />
    <asp:Button ID="btnItemDel" runat="server" OnClick="btnItemDel_Click" Text="删除商品" />
</form>
</body>
</html>
