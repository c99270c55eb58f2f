<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ValueTendCardCharge" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>储值卡发卡</title></head>
<body>
<form id="form1" runat="server">
    <h3>储值卡发卡</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnAdd" runat="server" OnServerClick="btnAdd_Click">新增</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnOpen" runat="server">打开</button>
    <button type="button" id="btnApprove" runat="server" disabled="true" OnServerClick="btnApprove_Click">审核</button>
    <button type="button" id="btnDelete" runat="server" disabled="true" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnExit" runat="server" onclick="CloseTabPage()">关闭</button>
    <asp:Button ID="btnLoad" runat="server" OnClick="btnLoad_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="HIsChange" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <div id="spTitle" runat="server"></div>
    <div>单号：<asp:TextBox ID="txtSheetNO" runat="server" /></div>
    <div><asp:Label ID="lblVipNO" runat="server" Text="会员："></asp:Label><uc:UCBaseCode ID="txtUcVipID" runat="server" UCBaseType="VipInfo" /></div>
    <asp:HiddenField ID="txtVipNO" runat="server" />
    <asp:Button ID="btnLoadItem" runat="server" OnClick="btnLoadItem_Click" Text="刷新" Style="display: none" />
    <div><asp:Label ID="lblOriItem" runat="server" Text="转出项目："></asp:Label><asp:DropDownList ID="ddlOriItem" runat="server" OnSelectedIndexChanged="ddlOriItem_SelectedIndexChanged" AutoPostBack="True" /></div>
    <div><asp:Label ID="lblOriQty" runat="server" Text="转出次数："></asp:Label><asp:TextBox ID="txtOriQty" runat="server" OnTextChanged="txtOriQty_TextChanged" AutoPostBack="True" /></div>
    <asp:HiddenField ID="HMaxQty" runat="server" />
    <div><asp:Label ID="lblSalePrice" runat="server" Text="单价："></asp:Label><asp:TextBox ID="txtSalePrice" runat="server" /></div>
    <div><asp:Label ID="lblOriAmt" runat="server" Text="转出金额："></asp:Label><asp:TextBox ID="txtOriAmt" runat="server" /></div>
    <div><asp:Label ID="lblComments" runat="server" Text="备注："></asp:Label><asp:TextBox ID="txtComments" runat="server" /></div>
    <div><asp:Label ID="lblOper" runat="server" Text="操作员："></asp:Label><asp:TextBox ID="txtOper" runat="server" /></div>
    <div><asp:Label ID="lblOperTime" runat="server" Text="操作时间："></asp:Label><asp:TextBox ID="txtOperTime" runat="server" /></div>
    <div><asp:Label ID="lblApporve" runat="server" Text="审核人："></asp:Label><asp:TextBox ID="txtApporve" runat="server" /></div>
    <asp:HiddenField ID="HIsApporve" runat="server" />
    <div id="ApproveDiv" runat="server" visible="false">
    <asp:Label ID="lblchkStatus" runat="server" Text="已审核"></asp:Label>
    <div><asp:Label ID="lblApporveTime" runat="server" Text="审核时间："></asp:Label><asp:TextBox ID="txtApporveTime" runat="server" /></div>
    </div>
    <asp:Image ID="Image4" runat="server" />
    <div id="Span1" runat="server"></div>
    <tc3:GridViewEx ID="gvTendItemList" runat="server" AutoGenerateColumns="False" IsEidt="True" OnBind="gvTendItemList_Bind" OnCellEdit="gvTendItemList_CellEdit" OnRowDataBound="gvTendItemList_RowDataBound">
        <Columns>
            <tc3:EditClickCellField ColName="item_no" DataField="item_no" HeaderText="转入项目" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="项目名称" />
            <tc3:EditCellField ColName="real_qty" DataField="real_qty" HeaderText="转入次数" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="单价" />
            <tc3:BoundFieldEx ColName="num1" DataField="num1" HeaderText="金额" />
            <tc3:BoundFieldEx ColName="other_amt" DataField="other_amt" HeaderText="差额" />
            <tc3:EditCellField ColName="comments" DataField="comments" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
<script type="text/javascript">
    /* The item box's "..." in a detail row: the member's stored-value items (项目) are listed, and the one chosen goes into
       the row's item box (whose change posts it, as typing it does). */
    function GetItem(cardId, cardNo, txtClientId) {
        if (!cardId) {
            alert('请选择一名会员！');
            return;
        }
        PopWindow('../../CommonPage/ValueTendItemSelect.aspx?cardid=' + encodeURIComponent(cardId) + '&cardno=' + encodeURIComponent(cardNo || '')
            + '&TxtClientID=' + encodeURIComponent(txtClientId), 'dialogWidth=600px;dialogHeight=450px;title=项目选择', txtClientId);
    }
</script>
</form>
</body>
</html>
