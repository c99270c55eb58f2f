<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargePresentDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>充值赠送方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>充值赠送方案</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Button ID="btnSelectType" runat="server" Style="display: none" OnClick="btnSelectType_Click" Text="选择方案" />
    <asp:TextBox ID="hidSelectPlanNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtType" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtFlowID" runat="server" Style="display: none" />
    <div>充值金额及以上：<asp:TextBox ID="txtStartAmt" runat="server" /> 会员等级：<asp:TextBox ID="txtVipTypeList" runat="server" /> <asp:Button ID="btnVipType" runat="server" Text="选择" /></div>
    <div>开始日期：<asp:TextBox ID="txtBeginDate" runat="server" /> 结束日期：<asp:TextBox ID="txtEndDate" runat="server" /> 分店机构：<asp:TextBox ID="txtBranchList" runat="server" /></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /> <input type="checkbox" id="chk_ShowWXFlag" runat="server" />微信中显示</div>
    <div><asp:Button ID="btnSendMoney" runat="server" Text="通用赠送" /> <asp:Button ID="btnSendMoneySpec" runat="server" Text="专项赠送" /> <asp:Button ID="btnSendAcc" runat="server" Text="赠送积分" /> <asp:Button ID="btnSendCert" runat="server" Text="赠送礼券" /> <asp:Button ID="btnSendGiftBag" runat="server" Text="赠送券包" /> <asp:Button ID="btnSendItem" runat="server" Text="赠送商品" /> <asp:Button ID="btnSendJc" runat="server" Text="赠送计次" /> <asp:Button ID="btnSendPlus" runat="server" Text="赠送PLUS" /></div>
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <div id="divBlocks">
    <div id="divBlock0">
    <div>通用赠送金额：<asp:TextBox ID="txtSendAmt" runat="server" /> <div id="flCnt" runat="server"></div> 返利期数：<input type="text" id="txtSendCnt" runat="server" /></div>
    </div>
    <div id="divBlock1" style="display: none">
    <div>专项赠送金额：<asp:TextBox ID="txtSendAmtSpec" runat="server" /> <div id="Label1" runat="server"></div> 返利期数：<input type="text" id="txtSendCntSpec" runat="server" /></div>
    <div>专项储值项目：<asp:DropDownList ID="ddlSaleItems" runat="server" OnSelectedIndexChanged="ddlSaleItems_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="C" Text="类别" /><asp:ListItem Value="B" Text="品牌" /><asp:ListItem Value="I" Text="商品" /><asp:ListItem Value="J" Text="计次" /><asp:ListItem Value="S" Text="门店" /></asp:DropDownList> 类别：<uc:UCBaseCode ID="txtClass" runat="server" UCBaseType="ItemCls" /> 品牌：<uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" /> 商品：<uc:UCBaseCode ID="txtItem" runat="server" UCBaseType="ItemNo" /> 计次：<uc:UCBaseCode ID="txtJici" runat="server" /> 门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>付款比例：<asp:TextBox ID="txtPayRate" runat="server" /> <asp:Button ID="btnSelectSpec" runat="server" OnClick="btnSelectSpec_Click" Text="选择方案" /> 专项名称：<asp:TextBox ID="txtSpecName" runat="server" /> <asp:Button ID="btnAddSpec" runat="server" OnClick="btnAddSpec_Click" Text="添加" /> <asp:Button ID="btnDelSpec" runat="server" OnClick="btnDelSpec_Click" Text="删除" /></div>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvSpec" runat="server" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvSpec_CellEdit">
        <Columns>
            <tc3:BoundFieldEx ColName="check_flag" DataField="check_flag" HeaderText="专项类型" />
            <tc3:BoundFieldEx ColName="check_item_no" DataField="check_item_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="check_item_name" DataField="check_item_name" HeaderText="名称" />
            <tc3:EditCellField ColName="pay_rate" DataField="pay_rate" HeaderText="付款比例" />
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="hidDelTypeNo" runat="server" Style="display: none" />
    </div>
    <div id="divBlock2" style="display: none">
    <div>积分类型：<asp:DropDownList ID="accType" runat="server" /> 赠送积分：<input type="text" id="txtSendAcc" runat="server" /></div>
    </div>
    <div id="divBlock3" style="display: none">
    <div>赠送礼券：<uc:UCBaseCode ID="txtGiftCert" runat="server" /> 礼券面额：<input type="text" id="txtCertAmt" runat="server" /> 每期赠送张数：<input type="text" id="txtSendGift" runat="server" /> 礼券赠送总期数：<input type="text" id="txtSendGiftCnt" runat="server" /></div>
    </div>
    <div id="divBlock4" style="display: none">
    <div>赠送券包：<uc:UCBaseCode ID="txtGiftCertBag" runat="server" /> 每期赠送数量：<input type="text" id="txtSendGiftBagPerQty" runat="server" /> 券包赠送总期数：<input type="text" id="txtSendGiftBagCnt" runat="server" /></div>
    </div>
    <div id="divBlock5" style="display: none">
    <div><asp:Button ID="btnItemAdd" runat="server" OnClick="btnItemAdd_Click" Text="添加商品" /> <asp:Button ID="btnItemDel" runat="server" OnClick="btnItemDel_Click" Text="删除商品" /></div>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidtxtItem" runat="server" Style="display: none" />
    <asp:Button ID="hidbtnItem" runat="server" Style="display: none" OnClick="hidbtnItem_Click" Text="添加商品" />
    <asp:TextBox ID="hidSendItemCode" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvSendItemList" runat="server" AutoGenerateColumns="False" IsEidt="True" OnRowDataBound="gvSendItemList_OnRowDataBound" OnCellEdit="gvSendItemList_CellEdit" OnBind="gvSendItemList_Bind">
        <Columns>
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:EditCellField ColName="send_qty" DataField="send_qty" HeaderText="赠送数量" />
        </Columns>
    </tc3:GridViewEx>
    <div><asp:RadioButton ID="rdoDateRange" runat="server" GroupName="rdoSendDays" Text="固定日期" /> 开始日期：<asp:TextBox ID="txtSendIStartDate" runat="server" /> 结束日期：<asp:TextBox ID="txtSendIEndDate" runat="server" /></div>
    <div><asp:RadioButton ID="rdoDaysum" runat="server" GroupName="rdoSendDays" Text="有效天数" /> 天数：<asp:TextBox ID="txtSendIDaysum" runat="server" /></div>
    </div>
    <div id="divBlock6" style="display: none">
    <div><asp:Button ID="btnJcAdd" runat="server" OnClick="btnJcAdd_Click" Text="添加计次项目" /> <asp:Button ID="btnJcDel" runat="server" OnClick="btnJcDel_Click" Text="删除计次项目" /></div>
    <asp:TextBox ID="hidSendJcCode" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtJc" runat="server" Style="display: none" />
    <asp:Button ID="hidbtnJc" runat="server" Style="display: none" OnClick="hidbtnJc_Click" Text="添加计次项目" />
    <tc3:GridViewEx ID="gvSendJcList" runat="server" AutoGenerateColumns="False" IsEidt="True" OnRowDataBound="gvSendJcList_OnRowDataBound" OnCellEdit="gvSendJcList_CellEdit" OnBind="gvSendJcList_Bind">
        <Columns>
            <tc3:BoundFieldEx ColName="server_no" DataField="server_no" HeaderText="计次项目" />
            <tc3:EditCellField ColName="send_qty" DataField="send_qty" HeaderText="赠送数量" />
        </Columns>
    </tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    </div>
    <div id="divBlock7" style="display: none">
    <div>PLUS方案：<uc:UCBaseCode ID="txtPlusSelect" runat="server" /> <asp:Button ID="btnPlusAddHidden" runat="server" Style="display: none" Text="添加" /> <asp:TextBox ID="txtPlusSelectCode" runat="server" Style="display: none" /> <asp:Button ID="btnPlusAdd" runat="server" OnClick="btnPlusAdd_Click" Text="添加" /> <asp:Button ID="btnPlusDel" runat="server" OnClick="btnPlusDel_Click" Text="删除" /></div>
    <asp:UpdatePanel ID="UpdatePanel4" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvSendPlusList" runat="server" OnBind="gvSendPlusList_Bind"></tc3:GridViewEx>
    </div>
    </div>
    <input type="button" id="btnSave" runat="server" value="保存" OnServerClick="btnSave_Click" />
</form>
</body>
</html>
