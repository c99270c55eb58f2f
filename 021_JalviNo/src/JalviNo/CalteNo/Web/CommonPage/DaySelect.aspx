<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_DaySelect" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>日期选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>日期选择</h3>
    <asp:TextBox ID="hidsendValue" runat="server" Style="display: none" />
    <asp:TextBox ID="hidsetId" runat="server" Style="display: none" />
    <table id="tbDays" data-selbox="hidPreItem" data-selsep="|">
        <tr><td><input type="checkbox" /></td><td>1</td></tr>
        <tr><td><input type="checkbox" /></td><td>2</td></tr>
        <tr><td><input type="checkbox" /></td><td>3</td></tr>
        <tr><td><input type="checkbox" /></td><td>4</td></tr>
        <tr><td><input type="checkbox" /></td><td>5</td></tr>
        <tr><td><input type="checkbox" /></td><td>6</td></tr>
        <tr><td><input type="checkbox" /></td><td>7</td></tr>
        <tr><td><input type="checkbox" /></td><td>8</td></tr>
        <tr><td><input type="checkbox" /></td><td>9</td></tr>
        <tr><td><input type="checkbox" /></td><td>10</td></tr>
        <tr><td><input type="checkbox" /></td><td>11</td></tr>
        <tr><td><input type="checkbox" /></td><td>12</td></tr>
        <tr><td><input type="checkbox" /></td><td>13</td></tr>
        <tr><td><input type="checkbox" /></td><td>14</td></tr>
        <tr><td><input type="checkbox" /></td><td>15</td></tr>
        <tr><td><input type="checkbox" /></td><td>16</td></tr>
        <tr><td><input type="checkbox" /></td><td>17</td></tr>
        <tr><td><input type="checkbox" /></td><td>18</td></tr>
        <tr><td><input type="checkbox" /></td><td>19</td></tr>
        <tr><td><input type="checkbox" /></td><td>20</td></tr>
        <tr><td><input type="checkbox" /></td><td>21</td></tr>
        <tr><td><input type="checkbox" /></td><td>22</td></tr>
        <tr><td><input type="checkbox" /></td><td>23</td></tr>
        <tr><td><input type="checkbox" /></td><td>24</td></tr>
        <tr><td><input type="checkbox" /></td><td>25</td></tr>
        <tr><td><input type="checkbox" /></td><td>26</td></tr>
        <tr><td><input type="checkbox" /></td><td>27</td></tr>
        <tr><td><input type="checkbox" /></td><td>28</td></tr>
        <tr><td><input type="checkbox" /></td><td>29</td></tr>
        <tr><td><input type="checkbox" /></td><td>30</td></tr>
        <tr><td><input type="checkbox" /></td><td>31</td></tr>
    </table>
    <input type="hidden" id="hidPreItem" />
    <input type="button" id="btnOK" value="确定" onclick="parent.close()" />
</form>
</body>
</html>
