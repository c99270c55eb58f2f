<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_OperationCenter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>运营中心</title></head>
<body>
<form id="form1" runat="server">
    <h3>运营中心</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>登录Logo：<img id="imgUpPic1" alt="" /></div>
    <input type="button" id="btnUpload1" runat="server" value="上传" onclick="OpenQueryWindow('运营指挥中心logo上传', 'OperationLogoUpFile.aspx?uptype=1');" />
    <asp:Button ID="btnLoginLogoDel" runat="server" OnClick="btnLoginLogoDel_Click" Text="还原登录Logo" />
    <div>主界面Logo：<img id="imgUpPic2" alt="" /></div>
    <input type="button" id="btnUpload2" runat="server" value="上传" onclick="OpenQueryWindow('运营指挥中心logo上传', 'OperationLogoUpFile.aspx?uptype=2');" />
    <asp:Button ID="btnMainLogoDel" runat="server" OnClick="btnMainLogoDel_Click" Text="还原主界面Logo" />
    <div>指挥中心名称：<asp:TextBox ID="txtName" runat="server" /></div>
    <div>指挥中心访问地址：<asp:TextBox ID="txtIP" runat="server" /></div>
    <div>地域显示区域：<asp:DropDownList ID="ddlMap" runat="server"><asp:ListItem Value="china">中国</asp:ListItem></asp:DropDownList></div>
    <div>地图显示门店客单数与销售额：<asp:RadioButton ID="rdoShowMapDataY" runat="server" GroupName="rdoShowMapData" Text="启用" />
    <asp:RadioButton ID="rdoShowMapDataN" runat="server" GroupName="rdoShowMapData" Text="不启用" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
<script type="text/javascript">
    /* OperationLogoUpFile.aspx calls this once the picture is uploaded (it keeps the path as the logo setting): show it. */
    function refreshimg(uptype, path) {
        document.getElementById('imgUpPic' + uptype).src = path;
    }
</script>
</form>
</body>
</html>
