<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateBatch" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>礼券批量生成</title></head>
<body>
<form id="form1" runat="server">
    <h3>礼券批量生成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGiftType" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelVip" runat="server" Style="display: none" />
    <asp:TextBox ID="checkedVip" runat="server" Style="display: none" />
    <asp:TextBox ID="uncheckedVip" runat="server" Style="display: none" />
    编码：<asp:TextBox ID="txtCertCodeAll" runat="server" />
    券类型：<asp:DropDownList ID="ddlCertTypeAll" runat="server"><asp:ListItem Value="0">代金券</asp:ListItem><asp:ListItem Value="1">领用券</asp:ListItem><asp:ListItem Value="2">折扣券</asp:ListItem></asp:DropDownList>
    券面金额：<asp:TextBox ID="txtCertValAll" runat="server" /><span id="yy">元</span>
    描述：<asp:TextBox ID="txtDescribleAll" runat="server" />
    <br />前缀：<asp:TextBox ID="txtPreAll" runat="server" />
    起始号码：<asp:TextBox ID="txtGiftBeginNoAll" runat="server" />
    数量：<asp:TextBox ID="txtQtyAll" runat="server" />
    步长：<asp:TextBox ID="txtStepAll" runat="server" />
    每人张数：<asp:TextBox ID="txtVipNums" runat="server" />
    随机位数：<asp:TextBox ID="txtRandomAll" runat="server" />
    <br />操作员：<asp:TextBox ID="txtOperIdAll" runat="server" />
    发放门店：<asp:TextBox ID="txtBranchAll" runat="server" />
    <uc:UCBranchNo ID="txtUcBranchNo" runat="server" UCBaseType="Branch" />
    状态：<asp:DropDownList ID="ddlStatusAll" runat="server"><asp:ListItem Value="1">正常</asp:ListItem><asp:ListItem Value="2">终止</asp:ListItem></asp:DropDownList>
    操作日期：<asp:TextBox ID="txtOperDateAll" runat="server" />
    有效期：<uc:UCCalendar ID="txtValidDateAll" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <br />会员：<asp:TextBox ID="txtVipSearch" runat="server" />
    会员等级：<asp:DropDownList ID="ddlVipGrade" runat="server" />
    记录数：<asp:TextBox ID="txtRecordCount" runat="server" />
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    导入会员：<asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <asp:Button ID="btnImport" runat="server" Text="导入" OnClientClick="_el('hideFileName').value = _el('fileUploadItemNo').value.replace(/^.*[\\\/]/, ''); _el('Button1').click(); return false;" />
    <asp:Button ID="btnVipSearch" runat="server" OnClick="btnVipSearch_Click" Text="查询" />
    <div id="divVipInfo">
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind" AutoGenerateColumns="False" data-selbox="hidSelVip" data-selcol="1" data-selnot="uncheckedVip">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chk" HeaderText="选择" />
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机号码" />
            <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Button ID="btnSaveCreate" runat="server" Text="生成" OnClientClick="return CreateGifts();" />
    <asp:Button ID="btnBackAll" runat="server" Text="返回" OnClientClick="window.close(); return false;" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导入" Style="display: none" />
<script type="text/javascript">
    /* 生成: the certificates through the page's CreateData for the members ticked here and on the pages before
       (checkedVip), less those unticked (uncheckedVip); its answer (giftBatchAnswer). */
    function CreateGifts() {
        var v = function (id) { return _el(id).value; };
        var cards = (v('checkedVip') + ',' + v('hidSelVip')).split(',').filter(function (c, i, a) { return c && a.indexOf(c) == i && v('uncheckedVip').split(',').indexOf(c) < 0; });
        var r = ProCode_Prc_GiftCertificateBatch.CreateData(v('txtCertCodeAll'), v('txtCertValAll'), v('txtDescribleAll'), v('txtPreAll'),
            v('txtGiftBeginNoAll'), cards.join(','), v('txtStepAll'), v('txtQtyAll'), v('txtRandomAll'), v('txtValidDateAll_txtBeginDate'),
            v('txtValidDateAll_txtEndDate'), v('ddlStatusAll'), v('ddlCertTypeAll'), v('txtVipNums'), v('txtMemo'),
            _el('txtUcBranchNo_txtShow') ? v('txtUcBranchNo_txtShow') : '');
        alert(giftBatchAnswer(r));
        return false;
    }
    /* The members carried in checkedVip show ticked when the list shows again, so that one can be unticked. */
    document.addEventListener('DOMContentLoaded', function () {
        var chosen = _el('checkedVip').value.split(',');
        Array.prototype.forEach.call(_el('gvVipInfo').rows, function (r) {
            var c = r.cells[0].querySelector('input[type=checkbox]');
            if (c && r.cells[1] && chosen.indexOf(trim(r.cells[1].textContent)) >= 0) c.checked = true;
        });
    });
</script>
</form>
</body>
</html>
