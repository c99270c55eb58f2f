<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCBaseCode" %>
<asp:TextBox ID="txtShow" runat="server" />
<asp:Button ID="btnNO" runat="server" Text="选择" />
<asp:Button ID="btnProClean" runat="server" Text="清空" Visible="false" />
<asp:Button ID="btnView" runat="server" Text="查看方案" Visible="false" />
<asp:TextBox ID="txtNO" runat="server" Style="display: none" />
<img id="imgNO" runat="server" alt="" />
<asp:TextBox ID="txtName" runat="server" Style="display: none" />
<asp:Button ID="btnOpen" runat="server" Text="btnOpen" Style="display: none" />
<asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="hidQuery" Style="display: none" />
<asp:TextBox ID="HidBranchType" runat="server" Style="display: none" />
<script type="text/javascript">
    /* A class code typed in an IsWorder box (its onkeyup has kept only letters and digits) keeps at most max characters. */
    function limitLength(obj, max) {
        if (obj && obj.value.length > max) obj.value = obj.value.substring(0, max);
    }
    /* The item picked for a box (itemNo) gets its name in the box's name field (nameId; the code field beside it is the
       box's txtNO), through the box's own lookup (SelectNoWin) as Enter in the box does. */
    function SetItemName(itemNo, nameId) {
        if (!itemNo || !nameId || typeof Controls_UCBaseCode == 'undefined') return;
        var res = Controls_UCBaseCode.SelectNoWin(itemNo, nameId.replace(/txtName$/, 'txtNO'), nameId, '', 'Control_WebControlBaseCode_Item', 'NULL', '');
        if (res && res.value) eval(res.value);
    }
    /* 查看方案: the gift package plan whose code is in the box (noId) opens in the plan picker, listed alone. */
    function OpenGiftPackageWindow(noId) {
        var box = document.getElementById(noId);
        var code = box ? trim(box.value) : '';
        if (code == '') {
            alert('请先选择赠送礼包方案！');
            return;
        }
        OpenQueryWindow('', '<%= ResolveUrl("~/CommonPage/UCBaseCode.aspx") %>?UCBaseType=Control_WebControlBaseCode_GiftPackage&PageName=NULL&HidButtonID=&txtShow=&txtNO=&txtName=&ItemNo=' + encodeURIComponent(code));
    }
</script>
