<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Prc_CustGiftCertificateCreate" Title="客户礼券生成" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>客户礼券生成</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divTree">
    礼券类型：<asp:TreeView ID="TVVipType" runat="server" OnSelectedNodeChanged="TVVip_Type_SelectedNodeChanged" />
    </div>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">新增</button>
    <button type="button" id="btnBatchInsert" runat="server" OnServerClick="btnBatchInsert_ServerClick">批量新增</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_ServerClick">修改</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:TextBox ID="hidGiftNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsNew" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewBranchName" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewOperId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewOperDate" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewBegin" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewEnd" runat="server" Style="display: none" />
    礼券号：<asp:TextBox ID="txtCertNo" runat="server" />
    <asp:CheckBox ID="chkStatus" runat="server" Text="有效礼券" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound" AutoGenerateColumns="False" data-selbox="hidGiftNo" data-selcol="1">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chk" HeaderText="选择" />
            <tc3:HyperLinkFieldEx ColName="giftcert_no" DataTextField="giftcert_no" HeaderText="礼券号" />
            <tc3:BoundFieldEx ColName="cert_code" DataField="cert_code" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="cert_name" DataField="cert_name" HeaderText="描述" />
            <tc3:BoundFieldEx ColName="gift_money" DataField="gift_money" HeaderText="券面金额" />
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="客户" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="客户名称" />
            <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="send_branch" DataField="send_branch" HeaderText="发放门店" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Panel ID="pnlNew" runat="server" Style="display: none">
    <asp:Label ID="lblClsTitle" runat="server">客户礼券</asp:Label>
    <br />编码：<asp:TextBox ID="txtCertCode" runat="server" />
    券类型：<asp:DropDownList ID="ddlCertType" runat="server"><asp:ListItem Value="0">代金券</asp:ListItem><asp:ListItem Value="1">领用券</asp:ListItem><asp:ListItem Value="2">折扣券</asp:ListItem></asp:DropDownList>
    券面金额：<asp:TextBox ID="txtCertVal" runat="server" /><span id="yy" runat="server">元</span>
    <br />描述：<asp:TextBox ID="txtDescrible" runat="server" />
    礼券号：<asp:TextBox ID="txtGiftNoInput" runat="server" />
    <asp:UpdatePanel ID="upStatus" runat="server"><ContentTemplate>状态：<asp:DropDownList ID="ddlStatusInput" runat="server" OnSelectedIndexChanged="ddlStatusInput_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="1">正常</asp:ListItem><asp:ListItem Value="2">终止</asp:ListItem></asp:DropDownList>
    <br />客户：<uc:UCBaseCode ID="txtCardID" runat="server" UCBaseType="Custom" /></ContentTemplate></asp:UpdatePanel>
    发放门店：<asp:TextBox ID="txtBranchInput" runat="server" />
    操作日期：<asp:TextBox ID="txtOperDateInput" runat="server" />
    操作员：<asp:TextBox ID="txtOperIDInput" runat="server" />
    <br />有效期：<asp:TextBox ID="txtVaildBeginDateInput" runat="server" /> 至 <asp:TextBox ID="txtVaildEndDateInput" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="保存后继续新增" />
    <br /><asp:Button ID="btnSave" runat="server" Text="保存" OnClientClick="return SaveNew();" />
    <asp:Button ID="btnBack" runat="server" Text="返回" />
    </asp:Panel>
<script type="text/javascript">
    /* 新增: the certificate type chosen in the tree (filled in by the server) opens in the new-certificate panel as a
       new one (hidIsNew), its number and customer to be typed. */
    function OpenNew() {
        _el('hidIsNew').value = '1';
        _el('txtGiftNoInput').value = '';
        _el('txtBranchInput').value = _el('hidNewBranchName').value;
        _el('txtOperIDInput').value = _el('hidNewOperId').value;
        _el('txtOperDateInput').value = _el('hidNewOperDate').value;
        openDiv('pnlNew');
    }
    /* A row's link (ModifyModel, 修改): the certificate (the page's GetGiftInfo) in the new-certificate panel as an edit
       (hidIsNew 0). */
    function OpenModify(giftNo) {
        var info = null;
        try { info = new Function('return ' + ProCode_Prc_CustGiftCertificateCreate.GetGiftInfo(giftNo).value)(); } catch (e) { }
        if (!info) { alert('该记录不存在或已被删除!'); return; }
        var set = { hidIsNew: '0', hidCardID: info.card_id, txtGiftNoInput: info.giftcert_no, txtCertCode: info.cert_code,
            ddlCertType: info.gift_type, txtCertVal: info.gift_money, txtDescrible: info.describe, ddlStatusInput: info.status,
            txtCardID_txtShow: info.card_id, txtCardID_txtNO: info.card_id, txtCardID_txtName: info.vip_name,
            txtBranchInput: info.send_branch_name, txtOperIDInput: info.oper_id, txtOperDateInput: info.oper_date,
            txtVaildBeginDateInput: info.begin_date, txtVaildEndDateInput: info.end_date };
        for (var id in set) if (_el(id)) _el(id).value = set[id];
        TypeChangEven();
        openDiv('pnlNew');
    }
    /* 保存: the panel's certificate through the page's SaveData; once saved the list is queried again, and with 保存后继续新增
       the panel opens again empty for the next one. */
    function SaveNew() {
        var r = ProCode_Prc_CustGiftCertificateCreate.SaveData(_el('txtCertCode').value, _el('txtCertVal').value, _el('txtDescrible').value,
            _el('txtGiftNoInput').value, _el('ddlCertType').value, _el('txtBranchInput').value, _el('txtCardID_txtNO').value,
            _el('ddlStatusInput').value, _el('txtVaildBeginDateInput').value, _el('txtVaildEndDateInput').value, _el('hidIsNew').value == '1');
        alert(r.value || (r.error && r.error.Message));
        if (r.value == '保存成功！' || r.value == '修改成功！') {
            if (_el('chkInsert').checked) sessionStorage.setItem('giftNew', '1');
            _el('btnQuery').click();
        }
        return false;
    }
    if (sessionStorage.getItem('giftNew')) window.addEventListener('load', function () {
        sessionStorage.removeItem('giftNew');
        OpenNew();
        _el('txtCardID_txtShow').value = _el('txtCardID_txtNO').value = _el('txtCardID_txtName').value = '';
    });
    /* 批量新增: the batch page (客户礼券批量生成) opens for the certificate type chosen in the tree; the list is queried
       again when it closes. */
    function OpenBatchNew(giftType, menuId) {
        _openLayer('CustGiftCertificateBatch.aspx?giftType=' + encodeURIComponent(giftType) + '&menuId=' + encodeURIComponent(menuId) + '&filter=' + new Date().getTime(),
            'dialogWidth=950px;dialogHeight=540px;title=客户礼券批量生成', function () { _el('btnQuery').click(); });
    }
    /* 修改: the ticked certificates open in 礼券状态; the list is queried again when it closes. */
    function OpenStatus(menuId) {
        _openLayer('GiftCertificateStatus.aspx?menuId=' + encodeURIComponent(menuId) + '&filter=' + new Date().getTime(),
            'dialogWidth=700px;dialogHeight=300px;title=礼券状态', function () { _el('btnQuery').click(); });
    }
</script>
</asp:Content>
