<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.SSReport.ProCode_Bas_StockageInput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCItemPlace.ascx" TagName="UCItemPlace" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="fmSheetMaster" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSave" runat="server">btnSave</button>
    <button type="button" id="btnAddRow" runat="server" onserverclick="btnLeft_Click">btnAddRow</button>
    <button type="button" id="btnDeleteRow" runat="server" onserverclick="btnDeleteRow_Click">btnDeleteRow</button>
    <button type="button" id="btnItems" runat="server">btnItems</button>
    <input type="text" id="hideFileName" runat="server" />
    <input type="file" id="fileUploadItemNo" runat="server" />
    <button type="button" id="btnImport" runat="server" onserverclick="Button1_Click">btnImport</button>
    <button type="button" id="btnPrint" runat="server" onserverclick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:Button ID="ctl00_btnGoServer" runat="server" OnClick="ctl00_btnGoServer_click" Text="btnGoServer" />
    <asp:Button ID="btnDeleteDetail" runat="server" OnClick="btnDeleteDetail_click" Text="btnDeleteDetail" />
    <asp:TextBox ID="hidReturnUrl" runat="server" />
    <asp:TextBox ID="hidNewUrl" runat="server" />
    <asp:TextBox ID="hidTransNO" runat="server" />
    <asp:TextBox ID="hidSheetNo" runat="server" />
    <asp:TextBox ID="hidTempSheetNo" runat="server" />
    <asp:TextBox ID="hidSheetState" runat="server" />
    <asp:TextBox ID="hidIsChange" runat="server" />
    <asp:TextBox ID="hidViewtState" runat="server" />
    <asp:TextBox ID="hidItems" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:Button ID="btnSelectAll" runat="server" OnClick="btnSelectAll_click" Text="btnSelectAll" />
    <asp:TextBox ID="PromptApprove" runat="server" />
    <asp:TextBox ID="ctl00_hidCurrSelectedRowId" runat="server" />
    <input type="hidden" id="hidDetailData" runat="server" />
    <input type="hidden" id="hidSysParams" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <uc:UCItemPlace ID="txtItemPlace" runat="server" UCBaseType="BranchArea" />
    <asp:Button ID="btnHid" runat="server" OnClick="btnSetBranchData_Click" Text="btnHid" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvStandard" runat="server" AutoGenerateColumns="false" OnBind="gvStandard_Bind" OnCellEdit="gvStandard_CellEdit" OnRowDataBound="gvStandard_RowDataBound">
        <Columns>
            <tc3:EditClickCellField ColName="item_no" DataField="item_no" HeaderText="item_no" GlobalFormat="MasterDataItem" BtnURL="../../CommonPage/ItemSelect.aspx?mutilFlag=0" />
            <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="item_subno" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="item_name" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="unit_no" />
            <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="item_size" />
            <tc3:BoundFieldEx ColName="place_no" DataField="place_no" HeaderText="place_no" />
            <tc3:BoundFieldEx ColName="average_sales" DataField="average_sales" HeaderText="average_sales" GlobalFormat="Num" ColVisible="false" />
            <tc3:EditCellField ColName="max_qty" DataField="max_qty" HeaderText="max_qty" GlobalFormat="Num" />
            <tc3:EditCellField ColName="min_qty" DataField="min_qty" HeaderText="min_qty" GlobalFormat="Num" />
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="txtBranchList" runat="server" />
    <img id="txtBranchImg" runat="server" alt="" />
    <asp:RadioButtonList ID="rdoCheck" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dpTotalDate_TextChanged">
        <asp:ListItem Value="1" Selected="True">1</asp:ListItem>
        <asp:ListItem Value="2">2</asp:ListItem>
        <asp:ListItem Value="3">3</asp:ListItem>
    </asp:RadioButtonList>
    <asp:DropDownList ID="stockFlag" runat="server" />
    <div id="divbm1" runat="server">
        <input type="text" id="saleDay" runat="server" />
        <input type="text" id="probDay" runat="server" />
    </div>
    <div id="divbm2" runat="server">
        <input type="text" id="txtNum" runat="server" />
    </div>
    <input type="checkbox" id="cbxIsRepeat" runat="server" />
    <asp:HiddenField ID="HSelectID" runat="server" />
</form>
</body>
</html>
