<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.SSReport.ProCode_Bas_StockageInput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCItemPlace.ascx" TagName="UCItemPlace" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品存量指标</title></head>
<body>
<form id="fmSheetMaster" runat="server">
    <h3>商品存量指标</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSave" runat="server">保存</button>
    <button type="button" id="btnAddRow" runat="server" onserverclick="btnLeft_Click">添加</button>
    <button type="button" id="btnDeleteRow" runat="server" onserverclick="btnDeleteRow_Click">删除</button>
    <button type="button" id="btnItems" runat="server">选择商品</button>
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    导入文件：<input type="file" id="fileUploadItemNo" runat="server" />
    <button type="button" id="btnImport" runat="server" onserverclick="Button1_Click">导入</button>
    <button type="button" id="btnPrint" runat="server" onserverclick="btnPrint_Click">打印</button>
    <button type="button" id="btnReturn" runat="server">返回</button>
    <asp:Button ID="ctl00_btnGoServer" runat="server" OnClick="ctl00_btnGoServer_click" Text="btnGoServer" Style="display: none" />
    <asp:Button ID="btnDeleteDetail" runat="server" OnClick="btnDeleteDetail_click" Text="btnDeleteDetail" Style="display: none" />
    <asp:TextBox ID="hidReturnUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNewUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTransNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheetNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTempSheetNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheetState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsChange" runat="server" Style="display: none" />
    <asp:TextBox ID="hidViewtState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItems" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="btnSelectAll" runat="server" OnClick="btnSelectAll_click" Text="btnSelectAll" Style="display: none" />
    <asp:TextBox ID="PromptApprove" runat="server" Style="display: none" />
    <asp:TextBox ID="ctl00_hidCurrSelectedRowId" runat="server" Style="display: none" />
    <input type="hidden" id="hidDetailData" runat="server" />
    <input type="hidden" id="hidSysParams" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    仓库：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" BranchCls="AllStoreHouse" />
    库位：<uc:UCItemPlace ID="txtItemPlace" runat="server" UCBaseType="BranchArea" />
    <asp:Button ID="btnHid" runat="server" OnClick="btnSetBranchData_Click" Text="btnHid" Style="display: none" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvStandard" runat="server" AutoGenerateColumns="false" OnBind="gvStandard_Bind" OnCellEdit="gvStandard_CellEdit" OnRowDataBound="gvStandard_RowDataBound">
        <Columns>
            <tc3:EditClickCellField ColName="item_no" DataField="item_no" HeaderText="货号" GlobalFormat="MasterDataItem" BtnURL="../../CommonPage/ItemSelect.aspx?mutilFlag=0" />
            <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
            <tc3:BoundFieldEx ColName="place_no" DataField="place_no" HeaderText="库位" />
            <tc3:BoundFieldEx ColName="average_sales" DataField="average_sales" HeaderText="日均销量" GlobalFormat="Num" ColVisible="false" />
            <tc3:EditCellField ColName="max_qty" DataField="max_qty" HeaderText="库存上限" GlobalFormat="Num" />
            <tc3:EditCellField ColName="min_qty" DataField="min_qty" HeaderText="库存下限" GlobalFormat="Num" />
        </Columns>
    </tc3:GridViewEx>
    机构：<asp:TextBox ID="txtBranchList" runat="server" />
    <img id="txtBranchImg" runat="server" alt="" />
    计算方式：<asp:RadioButtonList ID="rdoCheck" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dpTotalDate_TextChanged">
        <asp:ListItem Value="1" Selected="True">1</asp:ListItem>
        <asp:ListItem Value="2">2</asp:ListItem>
        <asp:ListItem Value="3">3</asp:ListItem>
    </asp:RadioButtonList>
    库存类型：<asp:DropDownList ID="stockFlag" runat="server" />
    <div id="divbm1" runat="server">
        销售天数：<input type="text" id="saleDay" runat="server" />
        预计天数：<input type="text" id="probDay" runat="server" />
    </div>
    <div id="divbm2" runat="server">
        数量：<input type="text" id="txtNum" runat="server" />
    </div>
    <input type="checkbox" id="cbxIsRepeat" runat="server" />
    <asp:HiddenField ID="HSelectID" runat="server" />
</form>
</body>
</html>
