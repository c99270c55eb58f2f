<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Prc_GiftProject" Title="赠品方案" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>赠品方案</h3>
    <div id="div_RootHeader">
    操作日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound" AutoGenerateColumns="False" data-selbox="hidGiftNo" data-selcol="1">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chk" HeaderText="选择" />
            <tc3:HyperLinkFieldEx ColName="giftcert_no" DataTextField="giftcert_no" HeaderText="礼券号" />
            <tc3:BoundFieldEx ColName="gift_type" DataField="gift_type" HeaderText="礼券类型" />
            <tc3:BoundFieldEx ColName="gift_money" DataField="gift_money" HeaderText="金额" />
            <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="send_branch" DataField="send_branch" HeaderText="发放门店" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    礼券类型：<asp:DropDownList ID="ddlTypeName" runat="server" />
    礼券类型：<asp:DropDownList ID="ddlTypeNameAll" runat="server" />
    <asp:TextBox ID="hidNewBranchName" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewOperId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewOperDate" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewBegin" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewEnd" runat="server" Style="display: none" />
    <asp:TextBox ID="hidGiftNo" runat="server" Style="display: none" />
    状态：<asp:DropDownList ID="rblStatus" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">已发放</asp:ListItem><asp:ListItem Value="2">已使用</asp:ListItem><asp:ListItem Value="3">作废</asp:ListItem></asp:DropDownList>
    操作员：<uc:UCBaseCode ID="txtOperID" runat="server" UCBaseType="User" />
    礼券号：<asp:TextBox ID="txtGiftNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Panel ID="pnlNew" runat="server" Style="display: none">
    <br />礼券号：<asp:TextBox ID="txtGiftNoInput" runat="server" />
    状态：<asp:DropDownList ID="ddlStatusInput" runat="server"><asp:ListItem Value="1">已发放</asp:ListItem><asp:ListItem Value="2">已使用</asp:ListItem><asp:ListItem Value="3">作废</asp:ListItem></asp:DropDownList>
    金额：<asp:TextBox ID="txtAmtInput" runat="server" />
    有效期：<uc:UCOperDate ID="txtVaildDateInput" runat="server" />
    <br />发放门店：<asp:TextBox ID="txtBranchInput" runat="server" />
    操作员：<asp:TextBox ID="txtOperIDInput" runat="server" />
    操作日期：<asp:TextBox ID="txtOperDateInput" runat="server" />
    <br />适用门店：<asp:TextBox ID="txtBranchList" runat="server" />
    <asp:TextBox ID="txtBranchNameList" runat="server" Style="display: none" />
    限定方式：<asp:DropDownList ID="ddlGrantType" runat="server"><asp:ListItem Value="">不限定</asp:ListItem><asp:ListItem Value="0">促销方案</asp:ListItem><asp:ListItem Value="1">会员</asp:ListItem></asp:DropDownList>
    限定范围：<asp:TextBox ID="txtDataList" runat="server" />
    <asp:TextBox ID="txtDataNameList" runat="server" Style="display: none" />
    <br />前缀：<input type="text" id="txtPre" /> 起始号码：<input type="text" id="txtBeginNo" /> 步长：<input type="text" id="txtStep" value="1" />
    数量：<input type="text" id="txtQty" /> 随机位数：<input type="text" id="txtRandom" value="0" />
    </asp:Panel>
    <br />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="确定" OnClientClick="return SaveGift();" />
    <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" Text="批量生成" OnClientClick="return CreateGift();" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
<script type="text/javascript">
    /* 确定 saves the panel's certificate: a new one (SaveData), or the one 修改 opened, whose number is read-only
       (SaveData1). 批量生成 makes 数量 certificates numbered from 起始号码 by 步长 (CreateData). The answer shows; after
       success the panel closes and the list is queried again. */
    function _gv(id) { return _el(id).value; }
    function SaveGift() {
        var p = ProCode_Prc_GiftProject;
        return GiftDone((_el('txtGiftNoInput').readOnly ? p.SaveData1 : p.SaveData)(_gv('txtGiftNoInput'), _gv('txtAmtInput'), _gv('ddlStatusInput'),
            _gv('txtVaildDateInput_txtBeginDate'), _gv('txtVaildDateInput_txtEndDate'), _gv('ddlTypeName'), _gv('txtBranchList'), _gv('ddlGrantType'), _gv('txtDataList')), ['保存成功！', '修改成功！']);
    }
    function CreateGift() {
        return GiftDone(ProCode_Prc_GiftProject.CreateData(_gv('ddlStatusInput'), _gv('txtAmtInput'), _gv('txtVaildDateInput_txtBeginDate'), _gv('txtVaildDateInput_txtEndDate'),
            _gv('txtBeginNo'), _gv('txtStep'), _gv('txtQty'), _gv('txtRandom'), _gv('txtPre'), _gv('ddlTypeNameAll'), _gv('txtBranchList'), _gv('ddlGrantType'), _gv('txtDataList')), ['生成成功！'],
            { 1: '请输入起始号码!', 2: '步长不能为0!', 3: '数量不能为0!', 4: '券号长度不能超过20位!', 5: '要生成的券号已存在!', 6: '礼券面值必须大于0!', 7: '礼券有效开始日期不能在今天之前!' });
    }
    function GiftDone(res, ok, texts) {
        var r = res.value != null ? res.value : (res.error && res.error.Message);
        alert((texts && texts[r]) || r);
        if (ok.indexOf(r) >= 0) { closeDiv('pnlNew'); _el('btnQuery').click(); }
        return false;
    }
</script>
</asp:Content>
