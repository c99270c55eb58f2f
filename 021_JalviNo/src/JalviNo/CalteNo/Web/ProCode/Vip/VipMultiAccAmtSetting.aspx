<%@ Page MasterPageFile="~/MasterPage.master" Title="多账户设置" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMultiAccAmtSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>多账户设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="lbtnDelete" runat="server" OnServerClick="lbtnDelete_Click">删除</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnItems" runat="server" OnServerClick="btnItems_Click" onclick="var v = Doc.parentModalDialog()._el('hidMultiAccAmt').value; if (!v) return false; _el('HSelectItems').value = v;">选择</button>
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:HiddenField ID="HCardType" runat="server" />
    <div id="Div1">
    <tc3:GridViewEx ID="gvTendItemList" runat="server" data-selbox="HItemRow" data-selcol="0" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvTendItemList_CellEdit" OnBind="gvTendItemList_Bind">
        <Columns>
            <tc3:TemplateFieldEx ColName="row_number" ColFlag="1" HeaderText="行号" />
            <tc3:EditCellField ColName="acc_val" DataField="acc_val" HeaderText="积分值" />
            <tc3:EditCellField ColName="amt_val" DataField="amt_val" HeaderText="对应金额" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:HiddenField ID="HItemRow" runat="server" />
    <asp:Button ID="btnAddNew" runat="server" OnClick="btnAddNew_Click" Text="新增" />
</asp:Content>
