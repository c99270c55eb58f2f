<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_CustGiftCertificateBatch" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>客户礼券批量生成</title></head>
<body>
<form id="form1" runat="server">
    <h3>客户礼券批量生成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    客户：<asp:TextBox ID="txtVipSearch" runat="server" />
    状态：<asp:DropDownList ID="ddlStatusAll" runat="server"><asp:ListItem Value="1">正常</asp:ListItem><asp:ListItem Value="2">终止</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="hidGiftType" runat="server" Style="display: none" />
    <div id="divVipInfo">
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind" AutoGenerateColumns="False" data-selbox="hidCardIDs" data-selcol="1">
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
    会员等级：<asp:DropDownList ID="ddlVipGrade" runat="server" />
    <br />券类型：<asp:DropDownList ID="ddlCertTypeAll" runat="server"><asp:ListItem Value="0">代金券</asp:ListItem><asp:ListItem Value="1">领用券</asp:ListItem><asp:ListItem Value="2">折扣券</asp:ListItem></asp:DropDownList>
    编码：<asp:TextBox ID="txtCertCodeAll" runat="server" />
    描述：<asp:TextBox ID="txtDescribleAll" runat="server" />
    券面金额：<asp:TextBox ID="txtCertValAll" runat="server" /><span id="yy">元</span>
    <br />有效期：<uc:UCCalendar ID="txtValidDateAll" runat="server" />
    发放门店：<asp:TextBox ID="txtBranchAll" runat="server" />
    操作员：<asp:TextBox ID="txtOperIdAll" runat="server" />
    操作日期：<asp:TextBox ID="txtOperDateAll" runat="server" />
    <br />前缀：<asp:TextBox ID="txtPreAll" runat="server" />
    起始号码：<asp:TextBox ID="txtGiftBeginNoAll" runat="server" />
    步长：<asp:TextBox ID="txtStepAll" runat="server" />
    数量：<asp:TextBox ID="txtQtyAll" runat="server" />
    随机位数：<asp:TextBox ID="txtRandomAll" runat="server" />
    每人张数：<asp:TextBox ID="txtVipNums" runat="server" />
    <asp:TextBox ID="hidCardIDs" runat="server" Style="display: none" />
    <asp:Button ID="btnVipSearch" runat="server" OnClick="btnVipSearch_Click" Text="查询" />
    <input type="button" id="btnSaveCreate" value="生成" onclick="CreateGifts()" />
<script type="text/javascript">
    /* 生成: the certificates through the page's CreateData for the ticked members; its answer (giftBatchAnswer).
       Once made the layer closes (the opener queries its list again). */
    function CreateGifts() {
        var v = function (id) { return _el(id).value; };
        var r = ProCode_Prc_CustGiftCertificateBatch.CreateData(v('txtCertCodeAll'), v('txtCertValAll'), v('txtDescribleAll'), v('txtPreAll'),
            v('txtGiftBeginNoAll'), v('hidCardIDs'), v('txtStepAll'), v('txtQtyAll'), v('txtRandomAll'), v('txtValidDateAll_txtBeginDate'),
            v('txtValidDateAll_txtEndDate'), v('ddlStatusAll'), v('ddlCertTypeAll'), v('txtVipNums'));
        alert(giftBatchAnswer(r));
        if (r.value == '生成成功！') window.close();
    }
</script>
</form>
</body>
</html>
