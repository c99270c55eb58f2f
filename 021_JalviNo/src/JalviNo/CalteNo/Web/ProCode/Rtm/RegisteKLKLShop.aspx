<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Rtm_RegisteKLKLShop" Title="店铺注册" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>店铺注册</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="hidOpenUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" Style="display: none" />
    <asp:TextBox ID="hidOrder_Status" runat="server" Style="display: none" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtKeyword" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvKLKLList" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvKLKLList_RowDataBound" OnBind="gvKLKLList_Bind" data-selbox="hidBranchNo,hidShopId" data-selcol="1,3">
    <Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:HyperLinkFieldEx ColName="shopid" DataTextField="shopid" HeaderText="商户号" />
        <tc3:BoundFieldEx ColName="other" DataField="other" HeaderText="备注" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="登记日期" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <asp:Panel ID="modalPanel" runat="server">
    <asp:Panel ID="panelHeader" runat="server">
    <asp:Label ID="lblClsTitle" runat="server">店铺</asp:Label>
    </asp:Panel>
    分店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    <input type="hidden" id="hidImgClick" />
    门店shopid：<asp:TextBox ID="txtShopID" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" />
    </asp:Panel>
    <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtender" runat="server" TargetControlID="btnInsert" PopupControlID="modalPanel" CancelControlID="btnClose" />
    <asp:TextBox ID="hidIsNew" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidShopId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidGvColIndex" runat="server" Style="display: none" />
</asp:Content>
