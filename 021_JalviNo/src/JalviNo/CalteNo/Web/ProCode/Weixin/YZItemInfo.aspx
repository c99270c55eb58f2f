<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Weixin_YZItemInfo" Title="有赞商品" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>有赞商品</h3>
    <div id="divTree"><asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItem_clsno_SelectedNodeChanged" OnTreeNodePopulate="TVItem_clsno_OnTreeNodePopulate" /></div>
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnReturn" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemCls" runat="server" data-selbox="hidSheet_No" data-selcol="1" OnCellEdit="gvItemCls_CellEdit" OnBind="gvItemCls_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="商品编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:EditCellField ColName="price" DataField="price" HeaderText="价格" />
        <tc3:BoundFieldEx ColName="orgi_price" DataField="orgi_price" HeaderText="原价" />
        <tc3:BoundFieldEx ColName="stock_qty" DataField="stock_qty" HeaderText="库存" />
        <tc3:BoundFieldEx ColName="saleflag" DataField="saleflag" HeaderText="上架" />
        <tc3:BoundFieldEx ColName="upflag" DataField="upflag" HeaderText="已上传" />
        <tc3:BoundFieldEx ColName="num_iid" DataField="num_iid" HeaderText="有赞商品ID" />
        <tc3:EditCellField ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemNO" runat="server" Style="display: none" onchange="_postBack('ctl00_MPContent_btnSet','SelectItems')" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <input type="button" id="btnItems" value="添加商品" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidItemNO')" />
    <asp:Button ID="btnDeleteItem" runat="server" OnClick="btnDeleteItem_Click" Text="删除商品" />
    <asp:Button ID="btnGroup" runat="server" OnClick="btnGroup_Click" Text="上架" />
    <asp:Button ID="btnUnder" runat="server" OnClick="btnUnder_Click" Text="下架" />
    <asp:Button ID="btnItemUp" runat="server" OnClick="btnItemUp_Click" Text="上传商品" />
    <asp:Button ID="btnItemCom" runat="server" OnClick="btnItemCom_Click" Text="同步商品" />
    <asp:Button ID="btnPriceCom" runat="server" OnClick="btnPriceCom_Click" Text="同步价格" />
    <asp:Button ID="btnClassDown" runat="server" OnClick="btnClassDown_Click" Text="下载类别" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" Style="display: none" />
</asp:Content>
