<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Rtm_RegistePOSNo" Title="POS注册" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>POS注册</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnUnLock" runat="server" OnServerClick="btnUnLock_Click">解绑</button>
    <button type="button" id="btnApprove" runat="server" OnServerClick="btnApprove_Click">审核</button>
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
    门店：<asp:TextBox ID="txtBranch" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Label ID="lblMicroTip" runat="server" Visible="false"></asp:Label>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvPOSList" runat="server" AutoGenerateColumns="False" OnBind="gvPOSList_Bind" OnRowDataBound="gvPOSList_RowDataBound" data-selbox="hidBranchNo,hidPosId" data-selcol="1,3">
    <Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:HyperLinkFieldEx ColName="pos_id" DataTextField="pos_id" HeaderText="POS机号" />
        <tc3:BoundFieldEx ColName="pos_desc" DataField="pos_desc" HeaderText="POS机描述" />
        <tc3:BoundFieldEx ColName="pos_store" DataField="pos_store" HeaderText="仓库" />
        <tc3:BoundFieldEx ColName="pos_mac" DataField="pos_mac" HeaderText="MAC地址" />
        <tc3:BoundFieldEx ColName="host_name" DataField="host_name" HeaderText="计算机名" />
        <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
        <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核" />
        <tc3:BoundFieldEx ColName="ydpos_flag" DataField="ydpos_flag" HeaderText="移动POS" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="登记日期" />
        <tc3:BoundFieldEx ColName="last_time" DataField="last_time" HeaderText="最后登录时间" />
        <tc3:BoundFieldEx ColName="last_cashier" DataField="last_cashier" HeaderText="最后收银员" />
        <tc3:BoundFieldEx ColName="client_version" DataField="client_version" HeaderText="客户端版本" />
        <tc3:BoundFieldEx ColName="other" DataField="other" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <asp:Panel ID="modalPanel" runat="server">
    <asp:Panel ID="panelHeader" runat="server">
    <asp:Label ID="lblClsTitle" runat="server">POS机</asp:Label>
    </asp:Panel>
    分店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" PageName="RegistePosNo" HidButtonID="ctl00_MPContent_hidStoreChange" />
    <input type="hidden" id="hidImgClick" />
    POS机号：<asp:TextBox ID="txtPosID" runat="server" />
    POS机名称：<asp:TextBox ID="txtPosName" runat="server" />
    仓库：<asp:DropDownList ID="ddlStore" runat="server" />
    状态：<asp:DropDownList ID="ddlPos" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <table><tr><td id="tdMicroPos" runat="server" visible="false">增值POS：</td></tr></table>
    <asp:DropDownList ID="ddlMicroPos" runat="server" Visible="false" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" />
    </asp:Panel>
    <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtender" runat="server" TargetControlID="btnInsert" PopupControlID="modalPanel" CancelControlID="btnClose" />
    <asp:Button ID="hidStoreChange" runat="server" OnClick="hidStoreChange_Click" Text="hidStoreChange" Style="display: none" />
    <asp:TextBox ID="hidIsNew" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPosId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPosStatus" runat="server" Style="display: none" />
    <asp:TextBox ID="hidGvColIndex" runat="server" Style="display: none" />
</asp:Content>
