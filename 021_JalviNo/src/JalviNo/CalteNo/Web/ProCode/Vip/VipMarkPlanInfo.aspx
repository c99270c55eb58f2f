<%@ Page MasterPageFile="~/MasterPage.master" Title="营销方案" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkPlanInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>营销方案</h3>
    <asp:UpdatePanel ID="up_nav" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upBaseInfo" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upMarkType" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upQuery" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upSearch" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upVipInfo" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="upGift" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="hidGiftCertList" runat="server" />
    <asp:HiddenField ID="hidGiftStoredList" runat="server" />
    <asp:HiddenField ID="hidMkGroups" runat="server" />
    <asp:HiddenField ID="hidMkPlanInfo" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <asp:HiddenField ID="pageApproveFlag" runat="server" />
    <asp:HiddenField ID="pageCheckAllVip" runat="server" />
    <asp:HiddenField ID="pageOperType" runat="server" />
    <asp:HiddenField ID="pagePlanFlag" runat="server" />
    <asp:HiddenField ID="pagePlanNo" runat="server" />
    <asp:HiddenField ID="pageSaveFlag" runat="server" />
    <asp:HiddenField ID="pageSelectItem" runat="server" />
    <asp:HiddenField ID="pageSelectVip" runat="server" />
    <asp:HiddenField ID="pageTradeVersion" runat="server" />
    <asp:HiddenField ID="tabsIndex" runat="server" />
    <div id="divSteps"><span id="step0">1.基本信息</span> <span id="step1">2.营销类型</span> <span id="step2">3.会员筛选</span> <span id="step3">4.礼赠内容</span></div>
    <div><asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="上一步" /> <asp:Button ID="btnForward" runat="server" OnClick="btnForward_Click" Text="下一步" /> <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" /> <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" /></div>
    <div id="divTabs">
    <div id="divTab0">
    <div>方案编号：<asp:TextBox ID="plan_no" runat="server" /></div>
    <div>方案名称：<asp:TextBox ID="plan_name" runat="server" /></div>
    <div>方案说明：<asp:TextBox ID="plan_memo" runat="server" /></div>
    <div>操作员：<asp:TextBox ID="oper_name" runat="server" /> 操作日期：<asp:TextBox ID="oper_date" runat="server" /></div>
    <div>审核人：<asp:TextBox ID="approve_oper" runat="server" /> 审核日期：<asp:TextBox ID="approve_date" runat="server" /></div>
    <div>终止人：<asp:TextBox ID="stop_man" runat="server" /> 终止日期：<asp:TextBox ID="stop_date" runat="server" /></div>
    </div>
    <div id="divTab1" style="display: none">
    <div><asp:CheckBox ID="market_new" runat="server" Text="新会员营销" OnCheckedChanged="market_new_ServerChange" AutoPostBack="True" /></div>
    <div><asp:CheckBox ID="market_life" runat="server" Text="会员生命周期营销" OnCheckedChanged="market_life_ServerChange" AutoPostBack="True" /></div>
    <div><asp:CheckBox ID="market_birthday" runat="server" Text="会员生日营销" OnCheckedChanged="market_birthday_ServerChange" AutoPostBack="True" /></div>
    <div><asp:CheckBox ID="market_dormant" runat="server" Text="休眠会员营销" OnCheckedChanged="market_dormant_ServerChange" AutoPostBack="True" /></div>
    <div><asp:CheckBox ID="market_group" runat="server" Text="会员分组营销" OnCheckedChanged="market_group_ServerChange" AutoPostBack="True" /> 会员分组：<uc:UCBaseCode ID="vipGoup" runat="server" /> <asp:CheckBox ID="ckRefVipGroup1" runat="server" Text="引用会员分组" OnCheckedChanged="ckRefVipGroup1_CheckedChanged" AutoPostBack="True" /></div>
    <div id="divMkGroups"></div>
    <div><asp:CheckBox ID="market_custom" runat="server" Text="自定义营销" OnCheckedChanged="market_custom_ServerChange" AutoPostBack="True" /></div>
    </div>
    <div id="divTab2" style="display: none">
    <div>会员等级：<uc:UCBaseCode ID="txtCardType" runat="server" UCBaseType="VipType" /> 会员ID：<uc:UCBaseCode ID="txtCardId" runat="server" UCBaseType="VipInfo" /> 卡状态：<asp:DropDownList ID="txtCardStatus" runat="server"><asp:ListItem Value="" Text="全部" /><asp:ListItem Value="0" Text="正常" /><asp:ListItem Value="2" Text="挂失" /><asp:ListItem Value="3" Text="作废" /><asp:ListItem Value="4" Text="黑名单" /><asp:ListItem Value="5" Text="无效" /></asp:DropDownList></div>
    <div>会员标签：<uc:UCBaseCode ID="txtCardTag" runat="server" /> 发卡门店：<uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" /> 营业员：<uc:UCBaseCode ID="txtSaleMan" runat="server" UCBaseType="Saleman" /> 手机：<asp:TextBox ID="txtVipTel" runat="server" /></div>
    <div><asp:CheckBox ID="ckSaleDay" runat="server" Text="消费日期" OnCheckedChanged="ckSaleDay_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropSaleDayType" runat="server" OnSelectedIndexChanged="dropSaleDayType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定天数" Text="指定天数" /><asp:ListItem Value="指定日期" Text="指定日期" /></asp:DropDownList> 天数：<asp:TextBox ID="txtNumSaleDay" runat="server" /> 日期：<uc:UCOperDate ID="txtBeginAndEnd" runat="server" /> 消费次数：<asp:TextBox ID="txtNumSaleCnt" runat="server" /></div>
    <div><asp:CheckBox ID="ckSaleAmtLessOrEqualTo" runat="server" Text="消费金额小于等于" OnCheckedChanged="ckSaleAmtLessOrEqualTo_CheckedChanged" AutoPostBack="True" /> <asp:TextBox ID="txtSaleAmtLess" runat="server" /> <asp:CheckBox ID="ckSaleAmtGreatOrEqualTo" runat="server" Text="消费金额大于等于" OnCheckedChanged="ckSaleAmtGreatOrEqualTo_CheckedChanged" AutoPostBack="True" /> <asp:TextBox ID="txtSaleAmtGreat" runat="server" /></div>
    <div><asp:CheckBox ID="ckSaleItem" runat="server" Text="消费商品" OnCheckedChanged="ckSaleItem_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropItemClass" runat="server" OnSelectedIndexChanged="dropItemClass_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="商品" Text="商品" /><asp:ListItem Value="类别" Text="类别" /><asp:ListItem Value="品牌" Text="品牌" /></asp:DropDownList> <div id="dv_ucItemInfo" runat="server">商品：<uc:UCBaseCode ID="ucItemInfo" runat="server" UCBaseType="ItemNo" /></div> <div id="dv_ucItemCls" runat="server" visible="false">类别：<uc:UCBaseCode ID="ucItemCls" runat="server" UCBaseType="ItemCls" /></div> <div id="dv_ucBrand" runat="server" visible="false">品牌：<uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" /></div></div>
    <div><asp:DropDownList ID="dropNotOrSaleItem" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="并且购买" Text="并且购买" /><asp:ListItem Value="并且未购买" Text="并且未购买" /></asp:DropDownList> <asp:DropDownList ID="dropItemClass_a" runat="server" OnSelectedIndexChanged="dropItemClass_a_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="商品" Text="商品" /><asp:ListItem Value="类别" Text="类别" /><asp:ListItem Value="品牌" Text="品牌" /></asp:DropDownList> <div id="dv_ucItemInfo_a" runat="server">商品：<uc:UCBaseCode ID="ucItemInfo_a" runat="server" UCBaseType="ItemNo" /></div> <div id="dv_ucItemCls_a" runat="server" visible="false">类别：<uc:UCBaseCode ID="ucItemCls_a" runat="server" UCBaseType="ItemCls" /></div> <div id="dv_ucBrand_a" runat="server" visible="false">品牌：<uc:UCBaseCode ID="ucBrand_a" runat="server" UCBaseType="TrandMark" /></div></div>
    <div><asp:DropDownList ID="dropNotOrSaleItem_a" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_a_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="并且购买" Text="并且购买" /><asp:ListItem Value="并且未购买" Text="并且未购买" /></asp:DropDownList> <asp:DropDownList ID="dropItemClass_b" runat="server" OnSelectedIndexChanged="dropItemClass_b_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="商品" Text="商品" /><asp:ListItem Value="类别" Text="类别" /><asp:ListItem Value="品牌" Text="品牌" /></asp:DropDownList> <div id="dv_ucItemInfo_b" runat="server">商品：<uc:UCBaseCode ID="ucItemInfo_b" runat="server" UCBaseType="ItemNo" /></div> <div id="dv_ucItemCls_b" runat="server" visible="false">类别：<uc:UCBaseCode ID="ucItemCls_b" runat="server" UCBaseType="ItemCls" /></div> <div id="dv_ucBrand_b" runat="server" visible="false">品牌：<uc:UCBaseCode ID="ucBrand_b" runat="server" UCBaseType="TrandMark" /></div></div>
    <div><asp:DropDownList ID="dropNotOrSaleItem_b" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_b_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="并且购买" Text="并且购买" /><asp:ListItem Value="并且未购买" Text="并且未购买" /></asp:DropDownList> <asp:DropDownList ID="dropItemClass_c" runat="server" OnSelectedIndexChanged="dropItemClass_c_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="商品" Text="商品" /><asp:ListItem Value="类别" Text="类别" /><asp:ListItem Value="品牌" Text="品牌" /></asp:DropDownList> <div id="dv_ucItemInfo_c" runat="server">商品：<uc:UCBaseCode ID="ucItemInfo_c" runat="server" UCBaseType="ItemNo" /></div> <div id="dv_ucItemCls_c" runat="server" visible="false">类别：<uc:UCBaseCode ID="ucItemCls_c" runat="server" UCBaseType="ItemCls" /></div> <div id="dv_ucBrand_c" runat="server" visible="false">品牌：<uc:UCBaseCode ID="ucBrand_c" runat="server" UCBaseType="TrandMark" /></div></div>
    <div><asp:DropDownList ID="dropNotOrSaleItem_c" runat="server" OnSelectedIndexChanged="dropNotOrSaleItem_c_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="并且购买" Text="并且购买" /><asp:ListItem Value="并且未购买" Text="并且未购买" /></asp:DropDownList> <asp:DropDownList ID="dropItemClass_d" runat="server" OnSelectedIndexChanged="dropItemClass_d_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="商品" Text="商品" /><asp:ListItem Value="类别" Text="类别" /><asp:ListItem Value="品牌" Text="品牌" /></asp:DropDownList> <div id="dv_ucItemInfo_d" runat="server">商品：<uc:UCBaseCode ID="ucItemInfo_d" runat="server" UCBaseType="ItemNo" /></div> <div id="dv_ucItemCls_d" runat="server" visible="false">类别：<uc:UCBaseCode ID="ucItemCls_d" runat="server" UCBaseType="ItemCls" /></div> <div id="dv_ucBrand_d" runat="server" visible="false">品牌：<uc:UCBaseCode ID="ucBrand_d" runat="server" UCBaseType="TrandMark" /></div></div>
    <div>商品自编码：<asp:TextBox ID="txtItemSubNo" runat="server" /></div>
    <div><asp:CheckBox ID="ckNotSaleDay" runat="server" Text="未消费" OnCheckedChanged="ckNotSaleDay_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropNotSaleDayType" runat="server" OnSelectedIndexChanged="dropNotSaleDayType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定天数" Text="指定天数" /><asp:ListItem Value="指定日期" Text="指定日期" /></asp:DropDownList> 天数：<asp:TextBox ID="txtNumNotSaleDay" runat="server" /> 日期：<uc:UCOperDate ID="ucBeginAndEnd_NotSaleDay" runat="server" /></div>
    <div><asp:CheckBox ID="ckFirstSaleDay" runat="server" Text="首次消费" OnCheckedChanged="ckFirstSaleDay_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropFirstSaleDayType" runat="server" OnSelectedIndexChanged="dropFirstSaleDayType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定天数" Text="指定天数" /><asp:ListItem Value="指定日期" Text="指定日期" /></asp:DropDownList> 天数：<asp:TextBox ID="txtNumFirstSaleDay" runat="server" /> 日期：<uc:UCOperDate ID="ucBeginAndEnd_FirstSaleDay" runat="server" /> 门店：<uc:UCBaseCode ID="ucbranchNo_FirstSaleDay" runat="server" UCBaseType="Branch" /></div>
    <div><asp:CheckBox ID="ckLastSaleDay" runat="server" Text="最近消费" OnCheckedChanged="ckLastSaleDay_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropLastSaleDayType" runat="server" OnSelectedIndexChanged="dropLastSaleDayType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定天数" Text="指定天数" /><asp:ListItem Value="指定日期" Text="指定日期" /></asp:DropDownList> 天数：<asp:TextBox ID="txtNumLastSaleDay" runat="server" /> 日期：<uc:UCOperDate ID="ucBeginAndEnd_LastSaleDay" runat="server" /> 门店：<uc:UCBaseCode ID="ucbranchNo_LastSaleDay" runat="server" UCBaseType="Branch" /></div>
    <div><asp:CheckBox ID="ckRegisterDay" runat="server" Text="注册日期" OnCheckedChanged="ckRegisterDay_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropRegisterDayType" runat="server" OnSelectedIndexChanged="dropRegisterDayType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定天数" Text="指定天数" /><asp:ListItem Value="指定日期" Text="指定日期" /></asp:DropDownList> 天数：<asp:TextBox ID="txtNumRegisterDay" runat="server" /> 日期：<uc:UCOperDate ID="ucBeginAndEnd_RegisterDay" runat="server" /></div>
    <div><asp:CheckBox ID="ckBirthDay" runat="server" Text="会员生日" OnCheckedChanged="ckBirthDay_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropBirthDayType" runat="server" OnSelectedIndexChanged="dropBirthDayType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定天数" Text="指定天数" /><asp:ListItem Value="指定月日" Text="指定月日" /><asp:ListItem Value="指定年月日" Text="指定年月日" /></asp:DropDownList> 天数：<asp:TextBox ID="txtNumBirthDay" runat="server" /> 日期：<uc:UCOperDate ID="ucBeginAndEnd_BirthDay" runat="server" /></div>
    <div><asp:CheckBox ID="ckBabyBirthDay" runat="server" Text="宝宝生日" OnCheckedChanged="ckBabyBirthDay_CheckedChanged" AutoPostBack="True" /> <asp:DropDownList ID="dropBabyBirthDayType" runat="server" OnSelectedIndexChanged="dropBabyBirthDayType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定天数" Text="指定天数" /><asp:ListItem Value="指定月日" Text="指定月日" /><asp:ListItem Value="指定年月日" Text="指定年月日" /></asp:DropDownList> 天数：<asp:TextBox ID="txtNumBabyBirthDay" runat="server" /> 日期：<uc:UCOperDate ID="ucBeginAndEnd_BabyBirthDay" runat="server" /> 宝宝性别：<asp:DropDownList ID="dropBabySexType" runat="server"><asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList> 孕育状态：<asp:DropDownList ID="dropPregType" runat="server" OnSelectedIndexChanged="dropPregType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0" Text="已出生" /><asp:ListItem Value="1" Text="孕期" /></asp:DropDownList></div>
    <div>宝宝阶段：<asp:DropDownList ID="dropSectionOrDay" runat="server" OnSelectedIndexChanged="dropSectionOrDay_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="指定日期" Text="指定日期" /><asp:ListItem Value="指定区间" Text="指定区间" /></asp:DropDownList> <div id="dv_baby_sect_a" runat="server">阶段：<asp:DropDownList ID="dropSectionBe" runat="server" OnSelectedIndexChanged="dropSectionBe_SelectedIndexChanged" AutoPostBack="True" /></div> <div id="dv_baby_sect_b" runat="server" style="display: none">阶段开始：<asp:TextBox ID="txtSection_start" runat="server" /> 阶段结束：<asp:TextBox ID="txtSection_end" runat="server" /> 时间单位：<asp:TextBox ID="txtTimerType" runat="server" /></div></div>
    <div><asp:CheckBox ID="ckBabyGreaterThan" runat="server" Text="排除N岁以上宝宝" OnCheckedChanged="ckBabyGreaterThan_CheckedChanged" AutoPostBack="True" /> N：<asp:TextBox ID="txtBabyGreaterThan" runat="server" OnTextChanged="txtBabyGreaterThan_TextChanged" AutoPostBack="True" /></div>
    <div><asp:CheckBox ID="ckIntegralLess" runat="server" Text="积分小于等于" OnCheckedChanged="ckIntegralLess_CheckedChanged" AutoPostBack="True" /> <asp:TextBox ID="txtIntegralLess" runat="server" /> <asp:CheckBox ID="ckIntegralGreat" runat="server" Text="积分大于等于" OnCheckedChanged="ckIntegralGreat_CheckedChanged" AutoPostBack="True" /> <asp:TextBox ID="txtIntegralGreat" runat="server" /></div>
    <div>累计消费次数：<asp:TextBox ID="txtVipSumCntBegin" runat="server" OnTextChanged="txtVipSumCntBegin_TextChanged" AutoPostBack="True" /> 至 <asp:TextBox ID="txtVipSumCntEnd" runat="server" OnTextChanged="txtVipSumCntEnd_TextChanged" AutoPostBack="True" /></div>
    <div>累计消费金额：<asp:TextBox ID="txtVipSumAmtBegin" runat="server" OnTextChanged="txtVipSumAmtBegin_TextChanged" AutoPostBack="True" /> 至 <asp:TextBox ID="txtVipSumAmtEnd" runat="server" OnTextChanged="txtVipSumAmtEnd_TextChanged" AutoPostBack="True" /></div>
    <div><asp:Button ID="btnVipQuery" runat="server" OnClick="btnVipQuery_Click" Text="查询会员" /> <asp:Button ID="btnExport" runat="server" OnClick="btnExport_Click" Text="导出" /> 导入文件：<input type="file" id="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" /> <asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" Text="导入" /> 会员ID：<asp:TextBox ID="txtInsert" runat="server" /> <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="添加" /></div>
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind" AutoGenerateColumns="False"><Columns>
        <tc3:CheckBoxFieldEx ColName="chkItem" HeaderText="选择" />
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
        <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="会员等级" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="发卡门店" />
        <tc3:BoundFieldEx ColName="birthday" DataField="birthday" HeaderText="生日" />
        <tc3:BoundFieldEx ColName="card_status" DataField="card_status" HeaderText="卡状态" />
        <tc3:BoundFieldEx ColName="now_acc_num" DataField="now_acc_num" HeaderText="剩余积分" />
        <tc3:BoundFieldEx ColName="consum_amt" DataField="consum_amt" HeaderText="消费金额" />
        <tc3:BoundFieldEx ColName="vip_date" DataField="vip_date" HeaderText="最近消费" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="建档日期" />
    </Columns></tc3:GridViewEx>
    </div>
    <div id="divTab3" style="display: none">
    <div><asp:RadioButton ID="rdo_gift_item" runat="server" Text="赠送商品" OnCheckedChanged="rdo_gift_item_CheckedChanged" AutoPostBack="True" /> 赠送数量：<asp:TextBox ID="txtNumGiftValidDay" runat="server" /> 商品：<uc:UCBaseCode ID="ucGiftItemNo" runat="server" UCBaseType="ItemNo" /> 类别：<uc:UCBaseCode ID="ucGiftItemCls" runat="server" UCBaseType="ItemCls" /> 品牌：<uc:UCBaseCode ID="ucGiftBrand" runat="server" UCBaseType="TrandMark" /> <asp:Button ID="btnItemQuery" runat="server" OnClick="btnItemQuery_Click" Text="查询商品" /></div>
    <tc3:GridViewEx ID="gvItemCls" runat="server" OnBind="gvItemCls_Bind"></tc3:GridViewEx>
    <div><asp:RadioButton ID="rdo_gift_cert" runat="server" Text="赠送礼券" OnCheckedChanged="rdo_gift_cert_CheckedChanged" AutoPostBack="True" /> <asp:Button ID="btnGiftCert" runat="server" Text="礼券设置" /></div>
    <div><asp:RadioButton ID="rdo_gift_amt" runat="server" Text="赠送储值" OnCheckedChanged="rdo_gift_amt_CheckedChanged" AutoPostBack="True" /> 赠送金额：<asp:TextBox ID="txtGiftAmt" runat="server" /></div>
    <div><asp:RadioButton ID="rdo_gift_stored" runat="server" Text="赠送计次" OnCheckedChanged="rdo_gift_stored_CheckedChanged" AutoPostBack="True" /> <asp:Button ID="btnGiftStored" runat="server" Text="计次设置" /></div>
    <div><asp:RadioButton ID="rdo_gift_content" runat="server" Text="发送短信" OnCheckedChanged="rdo_gift_content_CheckedChanged" AutoPostBack="True" /> 短信内容：<asp:TextBox ID="txtSendContent" runat="server" OnTextChanged="txtSendContent_TextChanged" AutoPostBack="True" /> <asp:Label ID="labContentCount" runat="server"></asp:Label></div>
    <div>赠送开始日期：<asp:TextBox ID="txtGiftValidDayBegin" runat="server" /> 赠送结束日期：<asp:TextBox ID="txtGiftValidDayEnd" runat="server" /></div>
    </div>
    </div>
<script type="text/javascript">
    /* The plan's four steps (divTab0..3: 基本信息, 营销类型, 会员筛选, 礼赠内容): the step shown; -1 keeps the one in
       tabsIndex (0 at first). 上一步 is shut on the first step and 下一步 on the last. */
    function func_NavigationStatus(index) {
        var keep = document.getElementById('<%= tabsIndex.ClientID %>');
        if (index < 0) index = parseInt(keep.value, 10) || 0;
        for (var i = 0; i < 4; i++) {
            var tab = document.getElementById('divTab' + i), step = document.getElementById('step' + i);
            if (tab) tab.style.display = i === index ? '' : 'none';
            if (step) step.classList.toggle('tab-on', i === index);
        }
        var back = document.getElementById('<%= btnBack.ClientID %>'), forward = document.getElementById('<%= btnForward.ClientID %>');
        if (back) back.disabled = index === 0;
        if (forward) forward.disabled = index === 3;
    }
    /* 上一步/下一步 (the server works out the step): that step is kept in tabsIndex and shown. */
    function func_TabsSelect(index) {
        document.getElementById('<%= tabsIndex.ClientID %>').value = index;
        func_NavigationStatus(index);
    }
    /* 关闭: a plan not yet saved (pageSaveFlag) is closed only when the user agrees. */
    function func_ClosePage() {
        var unsaved = document.getElementById('<%= pageSaveFlag.ClientID %>').value === 'True';
        return !unsaved || confirm('方案尚未保存，确定要关闭吗？');
    }
    /* The birthday date boxes (会员生日, 宝宝生日) take the format the server gives: full dates get the date picker; month-day
       ("%M-%D") is typed as MM-dd; "" (the condition off) leaves them as they are. */
    function _birthDayFormat(prefix, format) {
        if (!format) return;
        ['txtBeginDate', 'txtEndDate'].forEach(function (name) {
            var box = document.getElementById(prefix + '_' + name);
            if (box) box.onfocus = format === '%Y-%M-%D' ? function () { new WdatePicker(this, format); } : function () { this.select(); };
        });
    }
    function func_ckBirthDayFormat(format) { _birthDayFormat('<%= ucBeginAndEnd_BirthDay.ClientID %>', format); }
    function func_ckBabyBirthDayFormat(format) { _birthDayFormat('<%= ucBeginAndEnd_BabyBirthDay.ClientID %>', format); }
    /* 营销类型 is one choice among its boxes: after the server has reset the conditions for the type chosen, a tick on
       one type clears the others before the page posts. */
    function marketingTypeClickHandler() {
        var boxes = ['<%= market_new.ClientID %>', '<%= market_life.ClientID %>', '<%= market_birthday.ClientID %>', '<%= market_dormant.ClientID %>',
            '<%= market_group.ClientID %>', '<%= market_custom.ClientID %>'].map(function (id) { return document.getElementById(id); }).filter(Boolean);
        boxes.forEach(function (box) {
            if (box._marketType) return;
            box._marketType = true;
            box.addEventListener('click', function () {
                if (!box.checked) { box.checked = true; return; }
                boxes.forEach(function (other) { if (other !== box) other.checked = false; });
            });
        });
    }
    /* 会员分组营销: the groups (GetAllGroups), a tick each; the ticked groups' flow_ids, comma-joined, are the plan's groups
       (hidMkGroups), which the save takes. */
    function func_LoadGroups() {
        var list = document.getElementById('divMkGroups'), hid = document.getElementById('<%= hidMkGroups.ClientID %>');
        if (!document.getElementById('<%= market_group.ClientID %>').checked) return;
        var chosen = hid.value.split(',');
        (ProCode_Vip_VipMarkPlanInfo.GetAllGroups().value || []).forEach(function (g) {
            var label = document.createElement('label'), box = document.createElement('input');
            box.type = 'checkbox';
            box.value = g.flow_id;
            box.checked = chosen.indexOf(box.value) > -1;
            box.onclick = function () {
                hid.value = Array.prototype.filter.call(list.querySelectorAll('input'), function (b) { return b.checked; }).map(function (b) { return b.value; }).join(',');
            };
            label.appendChild(box);
            label.appendChild(document.createTextNode(g.group_name + '（' + g.brief_desc + '）'));
            list.appendChild(label);
        });
    }
    window.addEventListener('load', func_LoadGroups);
    /* A postback (导入, 查询会员, a condition's tick) reloads the whole page: the step kept in tabsIndex is shown again. */
    func_NavigationStatus(-1);
    /* 导出: the file written under ExportFiles is downloaded. */
    function func_Export(filePath) {
        window.location.href = '../../' + filePath;
    }
</script>
</asp:Content>
