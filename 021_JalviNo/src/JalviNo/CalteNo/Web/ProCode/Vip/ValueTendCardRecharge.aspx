<%@ Page MasterPageFile="~/MasterPage.master" Title="储值卡充值" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ValueTendCardRecharge" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>储值卡充值</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnOpen" runat="server" Text="打开" OnClientClick="PopWindow('../../CommonPage/ValueTendSelect.aspx?TranNO=CF&HidButtonID=btnLoad', 'dialogWidth=800px;dialogHeight=480px;title=储值卡充值单', 'hidSheetNo'); return false;" />
    <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" Text="审核" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnExit" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    <asp:Button ID="btnLoad" runat="server" OnClick="btnLoad_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="HIsChange" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <div id="spTitle" runat="server"></div>
    <div>单号：<asp:TextBox ID="txtSheetNO" runat="server" /></div>
    <div><asp:Label ID="lblVipNO" runat="server" Text="会员："></asp:Label><uc:UCBaseCode ID="txtUcVipID" runat="server" UCBaseType="VipInfo" /></div>
    <asp:HiddenField ID="txtVipNO" runat="server" />
    <asp:Button ID="btnLoadItem" runat="server" OnClick="btnLoadItem_Click" Text="刷新" Style="display: none" />
    <div><asp:Label ID="lblFillAmt" runat="server" Text="充值金额："></asp:Label><asp:TextBox ID="txtFillAmt" runat="server" /></div>
    <div>营业员：<uc:UCBaseCode ID="ucSaleman" runat="server" UCBaseType="Saleman" /></div>
    <div>付款方式：<asp:DropDownList ID="ddlPayWay" runat="server" /></div>
    <asp:Button ID="hidPayBack" runat="server" OnClick="hidPayBack_Click" Text="刷新" Style="display: none" />
    <div><asp:Label ID="lblComments" runat="server" Text="备注："></asp:Label><asp:TextBox ID="txtComments" runat="server" OnTextChanged="txtComments_TextChanged" AutoPostBack="True" /></div>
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
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvTendItemList" runat="server" AutoGenerateColumns="False" OnBind="gvTendItemList_Bind" OnCellEdit="gvTendItemList_CellEdit">
        <Columns>
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="项目编码" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="单价" />
            <tc3:BoundFieldEx ColName="old_qty" DataField="old_qty" HeaderText="剩余次数" />
            <tc3:BoundFieldEx ColName="old_amt" DataField="old_amt" HeaderText="剩余金额" />
            <tc3:BoundFieldEx ColName="num1" DataField="num1" HeaderText="充值金额" />
            <tc3:EditCellField ColName="num2" DataField="num2" HeaderText="充值次数" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:HiddenField ID="HItemRow" runat="server" />
    <asp:TextBox ID="hidSheetNo" runat="server" Style="display: none" />
<script type="text/javascript">
    /* After a save of a sheet that may be approved: the user is asked, and 审核 runs on 确定. */
    function IsApprove() {
        if (confirm('是否审核该单据？')) document.getElementById('<%= btnApprove.ClientID %>').click();
    }
</script>
</asp:Content>
