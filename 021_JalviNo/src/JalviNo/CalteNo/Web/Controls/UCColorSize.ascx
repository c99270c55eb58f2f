<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCColorSize" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:TextBox ID="hidisdbclick" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorNO1" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeNO1" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeGroup" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorGroup" runat="server" Style="display: none" />
<asp:Button ID="btnSize" runat="server" OnClick="btnSize_Click" Text="尺码" />
<asp:Button ID="btnColor" runat="server" OnClick="btnColor_Click" Text="花色" />
<asp:TextBox ID="hidDelColor" runat="server" Style="display: none" />
<asp:TextBox ID="hidDelSize" runat="server" Style="display: none" />
<asp:TextBox ID="hidclsizeType" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorQueryNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeQueryNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidA" runat="server" Style="display: none" />
<asp:TextBox ID="hidB" runat="server" Style="display: none" />
<div>
<asp:Label ID="lblColor" runat="server">已选花色</asp:Label>
<asp:Button ID="btnSelect" runat="server" Text="选择" />
<asp:Button ID="btnDeleteColor" runat="server" OnClick="btnDeleteColor_Click" Text="删除" />
<asp:HiddenField ID="hidTitle" runat="server" />
<tc3:GridViewEx ID="gvColor" runat="server" OnBind="gvColor_Bind"></tc3:GridViewEx>
</div>
<div>
<asp:Label ID="lblSize" runat="server">已选尺码</asp:Label>
<asp:Button ID="btnSelectSize" runat="server" OnClick="btnSelectSize_Click" Text="选择" />
<asp:Button ID="btnDeleteSize" runat="server" OnClick="btnDeleteSize_Click" Text="删除" />
<tc3:GridViewEx ID="gvSize" runat="server" OnBind="gvSize_Bind"></tc3:GridViewEx>
</div>
<div id="divColor" style="display: none">
<h3><asp:Label ID="lblPopColor" runat="server">选择花色</asp:Label></h3>
花色：<asp:TextBox ID="txtQuery" runat="server" />
<asp:Button ID="btnQuery" runat="server" Text="查询" />
色组：<select id="lstColorGroup" runat="server" onserverchange="lstColorGroup_SelectedIndexChanged"></select>
<asp:Button ID="btnColorChk" runat="server" OnClick="btnColorChk_Click" Text="选中" />
<asp:Button ID="btnColorChkAll" runat="server" OnClick="btnColorChkAll_Click" Text="选中色组" />
<asp:Button ID="btnColorAdd" runat="server" OnClick="btnColorAdd_Click" Text="新增" />
<asp:Button ID="btnColorClose" runat="server" OnClick="btnColorClose_Click" Text="关闭" />
<div id="pnlInsert" runat="server" style="display: none">
<h3><asp:Label ID="lblClsTitle" runat="server">新增花色</asp:Label></h3>
编码：<asp:TextBox ID="codeId" runat="server" />
名称：<asp:TextBox ID="codeName" runat="server" />
备注：<asp:TextBox ID="codeMemo" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
<asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</div>
</div>
<div id="divSize" style="display: none">
<h3><asp:Label ID="Label1" runat="server">选择尺码</asp:Label></h3>
尺码：<asp:TextBox ID="txtQuery2" runat="server" />
<asp:Button ID="btnQuery2" runat="server" OnClick="btnQuery2_Click" Text="查询" />
尺码组：<asp:DropDownList ID="ddlSize" runat="server" OnSelectedIndexChanged="ddlSize_SelectedIndexChanged" AutoPostBack="True" />
<tc3:GridViewEx ID="gvQuerySize" runat="server" OnBind="gvQuerySize_Bind"></tc3:GridViewEx>
<asp:HiddenField ID="hidItemNo" runat="server" />
<asp:HiddenField ID="hidIsExit" runat="server" />
<asp:Button ID="btnIsExit" runat="server" Text="btnIsExit" Style="display: none" />
<asp:Button ID="btnSizeChk" runat="server" OnClick="btnSizeChk_Click" Text="选中" />
<asp:Button ID="btnSizeChkAll" runat="server" OnClick="btnSizeChkAll_Click" Text="选中尺码组" />
<asp:Button ID="Button1" runat="server" Text="Button1" Style="display: none" />
<asp:Button ID="btnSizeClose" runat="server" OnClick="btnSizeClose_Click" Text="关闭" />
<div id="pnlInsertSize" runat="server" style="display: none">
<h3><asp:Label ID="Label2" runat="server">新增尺码</asp:Label></h3>
编码：<asp:TextBox ID="txtSizeCodeId" runat="server" />
名称：<asp:TextBox ID="txtSizeCodeName" runat="server" />
备注：<asp:TextBox ID="txtSizeCodeMemo" runat="server" />
<asp:Button ID="btnSizeAddSave" runat="server" OnClick="btnSizeAddSave_Click" Text="保存" />
<asp:Button ID="btnSizeAddClose" runat="server" OnClick="btnSizeAddClose_Click" Text="关闭" />
</div>
<asp:Button ID="btnSizeAdd" runat="server" OnClick="btnSizeAdd_Click" Text="新增尺码" />
</div>
<script type="text/javascript">
    /* Ticks (checked true) or clears every check box whose id holds idPart, e.g. the size list's rows ('_gvQuerySize_'). */
    function ColorSizeCheck(checked, idPart) {
        var boxes = document.getElementsByTagName('input');
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].type == 'checkbox' && boxes[i].id.indexOf(idPart) >= 0) boxes[i].checked = checked;
        }
    }
    /* Another size group drops the sizes already chosen (the grid gridId lists them; the server clears them): the user
       confirms first, and a refusal puts the group list (the grid's ddlSize beside it) back to the group it had. */
    function selSizeGroup(gridId) {
        var grid = document.getElementById(gridId);
        if (!grid || grid.getElementsByTagName('tr').length <= 1) return true;
        if (confirm('更改尺码组将清空已选尺码，确定更改吗？')) return true;
        var list = document.getElementById(gridId.replace(/gvSize$/, 'ddlSize'));
        if (list) {
            for (var i = 0; i < list.options.length; i++) list.options[i].selected = list.options[i].defaultSelected;
        }
        return false;
    }
</script>
