<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Weixin_WItemInfo" Title="微信商品" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>微信商品</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="divTree"><asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItem_clsno_SelectedNodeChanged" /></div>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增类别</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除类别</button>
    <button type="button" id="btnItems" runat="server" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidItemNO')">添加商品</button>
    <button type="button" id="btnDeleteItem" runat="server" OnServerClick="btnDeleteItem_Click">删除商品</button>
    <button type="button" id="btnGroup" runat="server" OnServerClick="btnGroup_Click">上架</button>
    <button type="button" id="btnUnder" runat="server" OnServerClick="btnUnder_Click">下架</button>
    <button type="button" id="btnCom" runat="server" OnServerClick="btnCom_Click">同步</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemNO" runat="server" Style="display: none" onchange="_postBack('ctl00_MPContent_btnSet','SelectItems')" />
    <asp:TextBox ID="hidItemDetail" runat="server" Style="display: none" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemCls" runat="server" data-selbox="hidSheet_No" data-selcol="1" OnBind="gvItemCls_Bind" OnCellEdit="gvItemCls_CellEdit" OnRowDataBound="gvItemCls_RowDataBound" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:HyperLinkFieldEx ColName="item_no" DataTextField="item_no" HeaderText="商品编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" />
        <tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:EditCellField ColName="price" DataField="price" HeaderText="价格" />
        <tc3:EditCellField ColName="dish_desc" DataField="dish_desc" HeaderText="描述" />
        <tc3:BoundFieldEx ColName="stopflag" DataField="stopflag" HeaderText="下架" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <asp:Panel ID="pnlInsert" runat="server" Style="display: none">
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdbMode" runat="server" RepeatDirection="Horizontal" onclick="var typed = _el('rdbMode_1').checked; _el('txtClsNO').disabled = !typed; _el('txtItemCls_btnNO').disabled = typed; _el('txtItemCls_txtShow').readOnly = typed;">
        <asp:ListItem Value="0" Selected="True">选择商品类别</asp:ListItem>
        <asp:ListItem Value="1">输入类别编号</asp:ListItem>
    </asp:RadioButtonList>
    商品类别：<uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    类别编号：<asp:TextBox ID="txtClsNO" runat="server" />
    类别名称：<asp:TextBox ID="txtClsName" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    </asp:Panel>
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" Style="display: none" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItem" runat="server" Style="display: none" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" Style="display: none" />
    <asp:Button ID="btnSaveItem" runat="server" OnClick="btnSaveItem_Click" Text="btnSaveItem" Style="display: none" />
</asp:Content>
