<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_JCPlanDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>方案维护</title></head>
<body>
<form id="form1" runat="server">
    <h3>方案维护</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>方案编号：<asp:TextBox ID="txtplan_no" runat="server" /> 方案名称：<asp:TextBox ID="txtplan_name" runat="server" /> 类型：<asp:DropDownList ID="ddljctype_option" runat="server" /></div>
    <div>卡类型：<asp:DropDownList ID="Ddljcstoredflag_option" runat="server" /> 服务项目：<asp:DropDownList ID="ddlServerId" runat="server" /> 状态：<asp:DropDownList ID="txtplan_flag" runat="server"><asp:ListItem Value="0" Text="启用" /><asp:ListItem Value="1" Text="停用" /></asp:DropDownList> <asp:CheckBox ID="chkTY" runat="server" Text="体验方案" /></div>
    <div>消费金额：<asp:TextBox ID="comsum_amt" runat="server" /> 方案成本金额：<asp:TextBox ID="cost_amt" runat="server" /> 单次成本金额：<asp:TextBox ID="single_cost_amt" runat="server" /></div>
    <div>消费次数：<asp:TextBox ID="txtcomsum_count" runat="server" /> 有效天数：<asp:TextBox ID="ddlValidDays" runat="server" /> <asp:CheckBox ID="send_flag" runat="server" Text="赠送" /> 赠送次数：<asp:TextBox ID="send_count" runat="server" /></div>
    <div>每天最多使用次数：<asp:TextBox ID="limit_use_day" runat="server" /> 每月最多使用次数：<asp:TextBox ID="limit_use_month" runat="server" /></div>
    <div><div id="tdBeginFlagTxt" runat="server"></div> <div id="tdBeginFlag" runat="server"></div> <asp:CheckBox ID="ckBeginFlag" runat="server" Text="启用效期设置" /> 开始时间：<uc:UCCalendar ID="txtBeginDateALL" runat="server" /> 结束时间：<uc:UCCalendar ID="txtEndDateALL" runat="server" /></div>
    <div>技师提成方式：<asp:DropDownList ID="ddl_bonus" runat="server" OnSelectedIndexChanged="ddl_bonus_SelectedIndexChanged" AutoPostBack="True" /> <table><tr><td id="lblBonusType" runat="server"></td></tr></table> <asp:TextBox ID="bonus_value" runat="server" /> 销售提成方式：<asp:DropDownList ID="dpfm_type" runat="server"><asp:ListItem Value="0" Text="按金额" /><asp:ListItem Value="1" Text="按比率" /></asp:DropDownList> 销售提成：<asp:TextBox ID="return_rate" runat="server" /></div>
    <div>同步线上：<asp:DropDownList ID="dropIsSyncOnLine" runat="server"><asp:ListItem Value="1" Text="是" /><asp:ListItem Value="0" Text="否" /></asp:DropDownList> 礼包：<uc:UCBaseCode ID="txtGiftPackage" runat="server" /> 备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <div>操作员：<asp:Label ID="lblOperName" runat="server"></asp:Label> 操作时间：<asp:Label ID="lblOperDate" runat="server"></asp:Label> 最后修改人：<asp:Label ID="lblLastOperName" runat="server"></asp:Label> 最后修改时间：<asp:Label ID="lblLastOperDate" runat="server"></asp:Label></div>
    <div><asp:Button ID="btnBranch" runat="server" Text="适用门店" /> <asp:Button ID="btnItem" runat="server" Text="计次商品" /> <asp:Button ID="btnItemPro" runat="server" Text="提成商品" /></div>
    <asp:HiddenField ID="HLastID" runat="server" />
    <asp:HiddenField ID="HLastName" runat="server" />
    <div id="divBlocks">
    <div id="divBlock1">
    <div><asp:CheckBox ID="chkLimitSendBranch" runat="server" Text="限制充值门店" /> <asp:Button ID="btnSBAdd" runat="server" Text="添加" OnClientClick="PopWindow('../../CommonPage/UCBranchNo.aspx?UCBaseType=Branch&amp;BranchCls=AllBranch&amp;PageName=Connect&amp;HidButtonID=hidSBBtnSelectNewBranch&amp;txtNO=hidNewSelBranchNo&amp;txtName=hidNewSelBranchName','dialogHeight=442px;dialogWidth=560px;title=选择机构','hidNewSelBranchNo');return false;" /> <asp:Button ID="btnSBDelete" runat="server" OnClick="btnSBDelete_Click" Text="删除" /></div>
    <div><asp:CheckBox ID="chkLimitUseBranch" runat="server" Text="限制使用门店" /> <asp:Button ID="btnUBAdd" runat="server" Text="添加" OnClientClick="PopWindow('../../CommonPage/UCBranchNo.aspx?UCBaseType=Branch&amp;BranchCls=AllBranch&amp;PageName=Connect&amp;HidButtonID=hidUBBtnSelectNewBranch&amp;txtNO=hidNewSelBranchNo&amp;txtName=hidNewSelBranchName','dialogHeight=442px;dialogWidth=560px;title=选择机构','hidNewSelBranchNo');return false;" /> <asp:Button ID="btnUBDelete" runat="server" OnClick="btnUBDelete_Click" Text="删除" /></div>
    <tc3:GridViewEx ID="gvSBList" runat="server" AutoGenerateColumns="False" OnBind="gvSBList_Bind" data-rowid="hidSBSelectRowID">
        <Columns>
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="充值门店" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvUBList" runat="server" AutoGenerateColumns="False" OnBind="gvUBList_Bind" data-rowid="hidUBSelectRowID">
        <Columns>
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="使用门店" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <div id="divBlock2" style="display: none">
    <div><asp:Button ID="ImgGridMoreBrand" runat="server" Text="选择商品" OnClientClick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&amp;HidButtonID=hidbtnSelects','dialogWidth=800px;dialogHeight=480px;title=选择商品','hidtxtSelects');return false;" /> <asp:Button ID="ImgGridBrandDelete" runat="server" OnClick="btnRowDelete_Click" Text="删除" /></div>
    <tc3:GridViewEx ID="gvStandard" runat="server" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvStandard_CellEdit" OnBind="gvStandard_Bind" data-selbox="hidIsDeleteRow" data-selcol="0">
        <Columns>
            <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
            <tc3:EditCellField ColName="item_no" DataField="ITEM_NO" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="ITEM_NAME" HeaderText="商品名称" />
            <tc3:EditCellField ColName="consume_deduct" DataField="CONSUME_DEDUCT" HeaderText="扣减次数" />
            <tc3:EditCellField ColName="real_qty" DataField="REAL_QTY" HeaderText="数量" />
            <tc3:EditCellField ColName="valid_price" DataField="VALID_PRICE" HeaderText="单价" />
            <tc3:BoundFieldEx ColName="sub_amt" DataField="SUB_AMT" HeaderText="金额" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="UNIT_NO" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="item_size" DataField="ITEM_SIZE" HeaderText="规格" />
            <tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别" />
            <tc3:BoundFieldEx ColName="item_brandname" DataField="item_brandname" HeaderText="品牌" />
            <tc3:EditCellField ColName="item_barcode" DataField="item_barcode" HeaderText="批次" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <div id="divBlock3" style="display: none">
    <div><asp:Button ID="ImgGridMoreBrandPro" runat="server" Text="选择商品" OnClientClick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&amp;HidButtonID=hidbtnSelectsPro','dialogWidth=800px;dialogHeight=480px;title=选择商品','hidtxtSelectsPro');return false;" /> <asp:Button ID="ImgGridBrandDeletePro" runat="server" OnClick="btnRowDeletePro_Click" Text="删除" /></div>
    <tc3:GridViewEx ID="gvItemPro" runat="server" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvItemPro_CellEdit" OnBind="gvItemPro_Bind" data-selbox="hidIsDeleteRow" data-selcol="0">
        <Columns>
            <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
            <tc3:EditCellField ColName="item_no" DataField="ITEM_NO" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="ITEM_NAME" HeaderText="商品名称" />
            <tc3:EditCellField ColName="valid_price" DataField="VALID_PRICE" HeaderText="提成" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:EditCellField ColName="real_qty" DataField="REAL_QTY" HeaderText="数量" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="UNIT_NO" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="item_size" DataField="ITEM_SIZE" HeaderText="规格" />
            <tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别" />
            <tc3:BoundFieldEx ColName="item_brandname" DataField="item_brandname" HeaderText="品牌" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <div><asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" /> <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="保存" /> <asp:Button ID="btnSave" runat="server" Style="display: none" Text="保存" /> <asp:Button ID="btnExit" runat="server" OnClick="btnExit_Click" Text="返回" /> <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" /></div>
    <asp:TextBox ID="hidIsChanged" runat="server" Style="display: none" />
    <asp:TextBox ID="hidServerNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtDeduct" runat="server" Style="display: none" />
    <asp:Button ID="hidbtnSelects" runat="server" Style="display: none" OnClick="hidbtnSelects_Click" Text="添加商品" />
    <asp:TextBox ID="hidtxtSelects" runat="server" Style="display: none" />
    <asp:Button ID="hidbtnSelectsPro" runat="server" Style="display: none" OnClick="hidbtnSelectsPro_Click" Text="添加商品" />
    <asp:TextBox ID="hidtxtSelectsPro" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidSBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidUBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchNo" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchName" runat="server" />
    <asp:Button ID="hidSBBtnSelectNewBranch" runat="server" Style="display: none" OnClick="hidSBBtnSelectNewBranch_Click" Text="添加门店" />
    <asp:Button ID="hidUBBtnSelectNewBranch" runat="server" Style="display: none" OnClick="hidUBBtnSelectNewBranch_Click" Text="添加门店" />
<script type="text/javascript">
    /* 扣减次数: the goods whose 扣减次数 is marked (1 or more, True) go into hidtxtDeduct, which 保存 and 选择商品 read. */
    function takeDeduct() {
        var g = document.getElementById('gvStandard'), keys = [];
        var v = function (r, i) { var t = r.cells[i] && r.cells[i].querySelector('input'); return t ? t.value : ''; };
        Array.prototype.forEach.call(g.rows, function (r) { if (parseFloat(v(r, 3)) > 0 || /^true$/i.test(v(r, 3))) keys.push(v(r, 1)); });
        document.getElementById('hidtxtDeduct').value = keys.join(',');
    }
    takeDeduct();
    document.addEventListener('input', takeDeduct);
</script>
</form>
</body>
</html>
