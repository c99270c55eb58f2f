/* The site's client functions: the code-behinds register calls to them and attach them to controls.
   Included once by every master page and by each page without one (see the masters). */

/* An element by its id, or by the id a server control renders for it (ctl00_..._id). */
function _el(id) {
    if (!id) return null;
    if (typeof id !== 'string') return id;
    return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]');
}

function trim(s) { return s == null ? '' : String(s).replace(/^\s+|\s+$/g, ''); }

/* ---- Dialogs: a page opened in an iframe layer over this page; in it, parent is the opener. ---- */
var _dlgs = [];

function _openLayer(url, features, onClose, args) {
    var f = {};
    String(features || '').split(';').forEach(function (p) {
        var i = p.search(/[=:]/);
        if (i > 0) f[trim(p.substring(0, i)).toLowerCase()] = trim(p.substring(i + 1));
    });
    var w = parseInt(f.dialogwidth, 10) || 800, h = parseInt(f.dialogheight, 10) || 500;
    var mask = document.createElement('div');
    mask.className = 'dlg-mask';
    var box = document.createElement('div');
    box.className = 'dlg-box';
    var bar = document.createElement('div');
    bar.className = 'dlg-title';
    bar.appendChild(document.createTextNode(f.title || document.title || ''));
    var x = document.createElement('span');
    x.className = 'dlg-close';
    x.innerHTML = '&times;';
    x.onclick = function () { window.close(); };
    bar.appendChild(x);
    var frame = document.createElement('iframe');
    frame.style.width = w + 'px';
    frame.style.height = h + 'px';
    box.appendChild(bar);
    box.appendChild(frame);
    mask.appendChild(box);
    document.body.appendChild(mask);
    _dlgs.push({ mask: mask, frame: frame, onClose: onClose, args: args });
    frame.src = url;
}

/* The page in a layer: its dialogArguments are those its opener gave. */
if (window.frameElement && parent !== window) {
    try {
        (parent._dlgs || []).forEach(function (d) { if (d.frame === window.frameElement) window.dialogArguments = d.args; });
    } catch (e) { }
}

var _nativeClose = window.close;
/* close(callback): closes this page's top layer (running the opener's onClose, then callback); a page that is
   itself in a layer asks its opener to close it; otherwise the window closes. */
window.close = function (callback) {
    var d = _dlgs.pop();
    if (d) {
        try { if (d.onClose) d.onClose(d.frame.contentWindow); } catch (e) { }
        if (typeof callback === 'function') callback();
        /* removed once the closing page's script has run on: "parent.close(); parent.document...click()" */
        setTimeout(function () { d.mask.parentNode.removeChild(d.mask); }, 0);
        return;
    }
    if (window.frameElement && parent !== window && parent._dlgs && parent._dlgs.length) {
        parent.close(callback);
        return;
    }
    _nativeClose.call(window);
};

/* Opens url (features: 'dialogHeight=..px;dialogWidth=..px;title=..'); when it closes, its returnValue (or
   the text of its hidPreItem box) goes into the box targetId, whose change event then fires, and the button
   the url names as HidButtonID is clicked. */
function PopWindow(url, features, targetId) {
    _openLayer(url, features, function (w) {
        var t = _el(targetId);
        if (!t) return;
        var v = w.returnValue;
        if (v == null) {
            var h = w.document.getElementById('hidPreItem');
            v = h ? h.value : null;
        }
        if (v == null || v === '') return;
        t.value = v;
        t.dispatchEvent(new Event('change'));
        var b = /[?&]HidButtonID=([^&]+)/.exec(url);
        if (b && _el(decodeURIComponent(b[1]))) _el(decodeURIComponent(b[1])).click();
    });
}

/* window.showModalDialog is gone from browsers: the page opens in a layer with dialogArguments set; its
   return value is not given back. */
window.showModalDialog = function (url, args, features) {
    _openLayer(url, features, null, args);
};

function _openTitled(title, url, w, h) {
    _openLayer(url, 'dialogWidth=' + (w || 600) + 'px;dialogHeight=' + (h || 450) + 'px;title=' + (title || ''));
}
function OpenQueryWindow(title, url) { _openTitled(title, url, 600, 450); }
function OpenQueryWindow2(title, url) { _openTitled(title, url, 600, 450); }
function OpenQueryWindow3(title, url) { _openTitled(title, url, 600, 450); }
function OpenQueryWindow4(title, url) { _openTitled(title, url, 600, 450); }
function OpenQueryWindow5(title, url) { _openTitled(title, url, 600, 450); }
function OpenInsertWindow(url) { if (url) _openTitled('', url, 740, 550); }
function OpenInsertWindow2(url, w, h) { _openTitled('', url, w, h); }
function OpenInsertWindow3(title, url, w, h) { _openTitled(title, url, w, h); }

var Doc = {
    /* The window that opened this page. */
    parentModalDialog: function () { return window.frameElement ? parent : (window.opener || window); }
};

/* Picker side: gives str back to the opener and closes. */
function retToParent(str) {
    window.returnValue = str;
    window.close();
}
function retToParentBatch(str) {
    window.returnValue = str;
    window.close();
}
/* A code picker's row: its code (and name) go back to the opener. */
function ReturnToParent(code, name) {
    window.returnValue = code;
    window.close();
}
function SelAllReturnToParent(items) {
    document.getElementById('hidPreItem').value = items;
    window.returnValue = items;
    window.close();
}

/* The opener refreshes after a layer's save: its query button is clicked. */
function ExecFun() {
    var b = _el('btnQuery') || _el('hidQuery');
    if (b) b.click();
}

/* A code box's Enter: the box's picker button opens with the typed text. */
function BranchHidQuery(txtId, nameId, btnOpenId) {
    var b = _el(btnOpenId);
    if (b) b.click();
}
function BaseCodeHidQuery(txtId, nameId, btnOpenId) {
    var b = _el(btnOpenId);
    if (b) b.click();
}

/* The item is not looked up here: false lets the caller open the item picker. */
function GetItemInfo(itemNo, txtNoId, txtNameId) { return false; }

/* ---- Panels and tabs ---- */
function _show(id, on) {
    var e = _el(id);
    if (e) e.style.display = on ? '' : 'none';
    return e;
}
function openDiv(id) { var e = _show(id, true); if (e) e.classList.add('dlg-panel'); }
function closeDiv(id) { _show(id, false); }
function CloseDiv(id) { _show(id, false); }
function OpenFrom() { openDiv('divFrom'); }
function CloseFrom() { closeDiv('divFrom'); }
function UCShowDiv(id) { _show(id, true); }
function showhidden_name(hideId, showId) { _show(hideId, false); _show(showId, true); }

/* Marks the tab button btnId as the current one among the buttons beside it. */
function TabChange(btnId) {
    var b = _el(btnId);
    if (!b || !b.parentNode) return;
    Array.prototype.forEach.call(b.parentNode.children, function (c) { c.classList.remove('tab-on'); });
    b.classList.add('tab-on');
}

/* Shows divId and hides the other blocks of its series (divBlock1, divBlock2, ...; or its siblings). */
function TabShowDiv(divId, btnId) {
    var d = _el(divId);
    if (d && d.parentNode) {
        var prefix = d.id.replace(/\d+$/, '');
        Array.prototype.forEach.call(d.parentNode.children, function (c) {
            if (c.tagName === 'DIV' && (prefix !== d.id ? c.id.indexOf(prefix) === 0 : c.id)) c.style.display = 'none';
        });
        d.style.display = '';
    }
    TabChange(btnId);
}

/* A tab button's click: shows block n; posts back (true) only when the page has no such block, so the
   server's handler shows it. */
function ShowIsDiv(n, btnId) {
    var d = _el('divBlock' + n);
    TabShowDiv('divBlock' + n, btnId);
    var last = _el('HLastID'), name = _el('HLastName');
    if (last) last.value = n;
    if (name) name.value = btnId;
    return !d;
}
function ShowIsDivBySupply(n, btnId) { return ShowIsDiv(n, btnId); }
/* After a postback the tab last chosen (kept by ShowIsDiv in HLastID / HLastName) is shown again. */
function activeThisTab() {
    var last = _el('HLastID'), name = _el('HLastName');
    if (last && last.value) TabShowDiv('divBlock' + last.value, name ? name.value : '');
}
function TabShowDivBySupply(divId, btnId) { TabShowDiv(divId, btnId); }
/* btnBaseInfo shows divBaseInfo. */
function ShowMainDivByRadio(btnId) { TabShowDiv('div' + btnId.replace(/^btn/, ''), btnId); }
function BtnTabClick(divId) { TabShowDiv(divId, 'btn' + divId.replace(/^div/, '')); }

/* ---- Sizes: the list fills the window below its top; the grid's header row stays in view. ---- */
function SetDivHegith(mode, unused, divId, offset) {
    var e = _el(divId);
    if (!e) return;
    e.style.overflow = 'auto';
    e.style.height = Math.max(150, window.innerHeight - e.getBoundingClientRect().top - (offset || 10)) + 'px';
}
function SetDivTreeHeightIn5() { SetDivHegith(0, '', 'divTree'); }
function SetDivTreeHeight() { SetDivHegith(0, '', 'divTree'); }
function resizeAllGoodsHeight() { SetDivHegith(0, '', 'SheetDetailDiv'); }
function SetDivHegithByCompose(mode, queryDivId, divId) { SetDivHegith(mode, '', divId); }
function SetHeader(headerDivId, gridId, divId) {
    var g = _el(gridId);
    if (!g || !g.rows || !g.rows.length) return;
    Array.prototype.forEach.call(g.rows[0].cells, function (c) { c.style.position = 'sticky'; c.style.top = '0'; });
}

/* ---- Checks before a server action ---- */
function _valueOf(idOrValue) {
    var e = _el(idOrValue);
    return trim(e ? e.value : idOrValue);
}
/* A row must be chosen (its key is in the given box, or is the given value). */
function RunCheck(idOrValue) {
    if (_valueOf(idOrValue) === '') { alert('请先选择一条记录！'); return false; }
    return true;
}
function ModifyCheck(idOrValue) { return RunCheck(idOrValue); }
function _deleteCheck(idOrValue) { return RunCheck(idOrValue) && confirm('确定要删除吗？'); }
function RunCheckDel(id) { return _deleteCheck(id); }
function RunCheckDelect(id) { return id === undefined ? confirm('确定要删除吗？') : _deleteCheck(id); }
function RunCheckDelectLog(id) { return _deleteCheck(id); }
function DeleteCheck(id) { return _deleteCheck(id); }

/* An input's number check on leaving it: 27 an integer, 6 a percentage (0-100), others any number. */
function checkObject(obj, type) {
    var v = trim(obj.value);
    if (v === '') return true;
    var ok = type === 27 ? /^-?\d+$/.test(v) : !isNaN(Number(v));
    if (ok && type === 6) ok = Number(v) >= 0 && Number(v) <= 100;
    if (!ok) {
        alert('请输入正确的数值！');
        obj.value = '';
        obj.focus();
    }
    return ok;
}

/* A radio's click enables or disables the inputs whose ids follow. */
function setEnable(radio, enabled) {
    for (var i = 2; i < arguments.length; i++) {
        var e = _el(arguments[i]);
        if (e) {
            e.disabled = !enabled;
            if (!enabled) e.value = '';
        }
    }
}

/* 礼品/礼券: the item radio (rdoItem) enables the gift box (txtVg), the certificate radio (rdoCert) the certificate
   box (txtGiftCert). */
function clsChange() {
    var item = _el('rdoItem'), cert = _el('rdoCert');
    if (!item || !cert || (!item.checked && !cert.checked)) return;
    document.querySelectorAll('[id^="txtVg_"]').forEach(function (e) { e.disabled = !item.checked; });
    document.querySelectorAll('[id^="txtGiftCert_"]').forEach(function (e) { e.disabled = !cert.checked; });
}

/* The inputs' look after a postback: it is in the style sheet (InComCSS.css), which needs no script. */
function InputCSS() { }

/* ---- Grids ---- */
/* A row's click marks it selected (cssClass) and keeps its id in hidCurrSelectedRowId. */
function yy_SetRowSelectedAttribute(gridId, cssClass, rowId) {
    var g = _el(gridId);
    if (g) Array.prototype.forEach.call(g.rows, function (r) { r.classList.remove(cssClass || 'row-on'); });
    var h = _el('hidCurrSelectedRowId');
    if (h) h.value = rowId;
}
function yy_ChangeRowClassName(rowId, cssClass, on) {
    var r = document.getElementById(rowId);
    if (r) r.classList.toggle(cssClass || 'row-on', on);
}

/* The ticked rows of a grid reach a hidden box: a GridViewEx with data-selbox="hidItem_No" (and
   data-selcol, the key column's index, default 1; data-selsep, the separator, default ',') writes the keys of its ticked rows into that box,
   comma-separated. */
function _gridSelection(g) {
    var col = parseInt(g.getAttribute('data-selcol') || '1', 10), keys = [];
    Array.prototype.forEach.call(g.rows, function (r) {
        var c = r.cells[0] && r.cells[0].querySelector('input[type=checkbox]');
        if (c && c.checked && r.cells[col] && r.cells[col].tagName === 'TD')
            keys.push(trim(r.cells[col].textContent || (r.cells[col].querySelector('input') || {}).value));
    });
    var box = _el(g.getAttribute('data-selbox'));
    if (box) box.value = keys.join(g.getAttribute('data-selsep') || ',');
}
/* A picker row's click (not on its box) ticks or clears the row's box. */
function onRowClicked(key, rowIndex) {
    var ev = window.event, r = ev && ev.currentTarget;
    if (!r || ev.target.type === 'checkbox') return;
    var c = r.querySelector('input[type=checkbox]');
    if (!c) return;
    c.checked = !c.checked;
    c.dispatchEvent(new Event('change', { bubbles: true }));
}
document.addEventListener('change', function (ev) {
    var t = ev.target;
    if (t.type !== 'checkbox') return;
    var g = t.closest('table[data-selbox]');
    if (!g) return;
    if (t.id && /chkAll$/.test(t.id))
        g.querySelectorAll('td:first-child input[type=checkbox]').forEach(function (c) { c.checked = t.checked; });
    _gridSelection(g);
});

/* ---- Inputs ---- */
/* A box with its own Enter handler (onkeydown="if(event.keyCode==13){...click();}") does the job itself: the
   browser does not also submit the form with its first button. */
document.addEventListener('keydown', function (ev) {
    var t = ev.target;
    if (ev.keyCode === 13 && t.tagName === 'INPUT' && t.hasAttribute('onkeydown')) ev.preventDefault();
});
function selectText() {
    document.querySelectorAll('input[type=text]').forEach(function (e) {
        e.addEventListener('focus', function () { e.select(); });
    });
}
/* A page's start-up hooks (registered after its tab script): its text boxes select their text on focus. */
function initFileds() { selectText(); }
function initControls() { selectText(); }
function PreRender() { selectText(); }
/* The promotion's rule radio (a master-page client id such as ctl00_MPContent_rdoDD) is the checked one. */
function ShowModeByRule(radioId, rangeFlag) {
    var r = _el(radioId) || _el(radioId.replace(/^.*_/, ''));
    if (r) r.checked = true;
}
function TextFocus(id) { var e = _el(id); if (e) e.focus(); }
var _lastFocus = null;
document.addEventListener('focusin', function (ev) { if (ev.target.tagName === 'INPUT') _lastFocus = ev.target; });
/* After an alert the cursor goes back to the input it was in. */
function focusBack() { if (_lastFocus) _lastFocus.focus(); }

/* The date picker (new WdatePicker(input, format)): the browser's own date, month or date-time picker on
   the input, whose value is yyyy-MM-dd, yyyy-MM or yyyy-MM-ddTHH:mm(:ss), as the server parses it. */
function WdatePicker(input, format) {
    if (!input || input._wdate) return;
    format = format || '%Y-%M-%D';
    if (format === '%Y') return;
    var type = format === '%Y-%M' ? 'month' : format.indexOf('%h') > 0 ? 'datetime-local' : 'date';
    var seconds = format.indexOf('%s') > 0;
    input._wdate = true;
    var v = trim(input.value);
    input.type = type;
    if (type === 'datetime-local') {
        input.step = seconds ? 1 : 60;
        input.value = v.replace(' ', 'T');
    } else {
        input.value = v;
    }
    try { input.showPicker(); } catch (e) { }
}

/* A sheet after its save: the message, then the sheet list (hidReturnUrl), a new sheet (hidNewUrl), or its
   approval (btnApprove; asked first after a plain save). */
function GoToSheetQurey(msg) {
    if (msg) alert(msg);
    location.href = _el('hidReturnUrl').value;
}
function GoToNewSheet(msg) {
    if (msg) alert(msg);
    location.href = _el('hidNewUrl').value;
}
function GoToApproveSheet(msg) {
    if (msg) alert(msg);
    _el('btnApprove').click();
}
function AlertApprove(msg) {
    if (confirm((msg ? msg + '\n' : '') + '是否审核该单据？')) _el('btnApprove').click();
}

/* Enter in a text box moves to the next box (after an alert the box left keeps the cursor). */
function bindTxtKeyDown() {
    var boxes = Array.prototype.slice.call(document.querySelectorAll('input[type=text]:not([onkeydown])'));
    boxes.forEach(function (b, i) {
        b.addEventListener('keydown', function (ev) {
            if (ev.keyCode !== 13) return;
            ev.preventDefault();
            if (boxes[i + 1]) boxes[i + 1].focus();
        });
    });
}

/* The batch change's save button: the change goes ahead once confirmed. */
function checkItemsave() { return confirm('确定要批量修改所选商品吗？'); }

/* Prints the page. */
function Print() { window.print(); }

/* ---- Branch and area pickers (PromotionGuide, VipGoodsInput) ---- */
/* The branches ticked in the branch picker go into txtBranchList, '|'-separated. */
function SelectBranchWindows2() {
    PopWindow('../../CommonPage/BaseMoreSelect.aspx?type_no=Branch', 'dialogWidth=600px;dialogHeight=450px;title=分店选择', 'txtBranchList');
}
/* The areas ticked in the area picker go into hidArea and txtArea, '|'-separated; btnLoadbrand then loads
   their branches into txtBranchList. */
function SelectAreaWindows() {
    _openLayer('../../CommonPage/AreaWindow.aspx?type_no=Area', 'dialogWidth=600px;dialogHeight=450px;title=区域选择', function (w) {
        var v = w.document.getElementById('hidPreItem').value;
        if (v === '') return;
        _el('hidArea').value = _el('txtArea').value = v;
        _el('btnLoadbrand').click();
    });
}

/* ---- Page start-up hooks the code-behinds register ---- */
/* Each text box checks the length limits the server sets on it (maxLength/minLength) when it is left. */
function bindInputValidEvent() {
    document.querySelectorAll('input[type=text]').forEach(function (e) {
        e.addEventListener('change', function () { e.reportValidity(); });
    });
}

/* The role's rights: the ticked right boxes (attribute rid, e.g. 1101_grant0) go into IDS, the unticked ones
   into IDSNO, both comma-separated, as the save reads them; kept current on each tick. */
function getSel() {
    var on = [], off = [];
    document.querySelectorAll('input[rid]').forEach(function (c) {
        if (!c.disabled) (c.checked ? on : off).push(c.getAttribute('rid'));
    });
    _el('IDS').value = on.join(',');
    _el('IDSNO').value = off.join(',');
    if (!window._getSelBound) {
        window._getSelBound = true;
        document.addEventListener('change', function (ev) { if (ev.target.hasAttribute('rid')) getSel(); });
    }
}

/* The certificate's type: a discount certificate (2) has its value in 折, the others in 元 (the box yy). */
function TypeChangEven() {
    var t = _el('ddlCertType') || _el('ddlCertTypeAll'), u = _el('yy');
    if (!t) return;
    t.onchange = TypeChangEven;
    if (u) u.textContent = t.value === '2' ? '折' : '元';
}

/* The serial number's prefix: typed into txtPrefix (R2), or the branch number (R1), which leaves txtPrefix shut. */
function PrefixClick() {
    var own = _el('R2'), other = _el('R1'), p = _el('txtPrefix');
    if (!own || !p) return;
    own.onclick = PrefixClick;
    if (other) other.onclick = PrefixClick;
    p.disabled = !own.checked;
}

/* The score rule type (1-9, the rd1..rd9 radios): kept in hidRDSel for the save, and its list shown (mydiv1 for 4,
   mydiv2 for 5-8, mydiv3 for 9). */
function ChangeUI(type) {
    _el('hidRDSel').value = type;
    var r = _el('rd' + type);
    if (r) r.checked = true;
    var block = type === '4' ? 1 : type === '9' ? 3 : type >= '5' && type <= '8' ? 2 : 0;
    for (var i = 1; i <= 3; i++) _show('mydiv' + i, i === block);
}

/* The week days (week1..week7) count only with the weekly rule (Radio9); the ticked days go into hidweek,
   comma-separated, as the save reads them. */
function SetWeekDisabled() {
    var on = _el('Radio9'), days = [];
    for (var i = 1; i <= 7; i++) {
        var d = _el('week' + i);
        if (!d) continue;
        d.disabled = !(on && on.checked);
        d.onclick = SetWeekDisabled;
        if (d.checked) days.push(i);
    }
    if (on) on.addEventListener('click', SetWeekDisabled);
    if (_el('Radio9_2')) _el('Radio9_2').addEventListener('click', SetWeekDisabled);
    if (_el('hidweek')) _el('hidweek').value = days.join(',');
}

/* The grids' footer rows (their sums are put in by the server) are labelled 合计. */
function SetFooterSum() {
    document.querySelectorAll('table').forEach(function (g) {
        var rows = g.rows;
        if (rows.length < 3 || rows[0].cells[0].tagName !== 'TH') return;
        var f = rows[rows.length - 1];
        if (f.cells.length > 1 && trim(f.cells[0].textContent) === '' && !f.querySelector('input'))
            f.cells[0].textContent = '合计';
    });
}

/* The returned QR page (iframe returnShow) fills the window below its top. */
function resizeHeight() { SetDivHegith(0, '', 'returnShow'); }

/* The system colour: a colour box in sysCol whose value goes into colorHide, as the save reads it. */
function initSysColorSet() {
    var div = _el('sysCol'), hide = _el('colorHide');
    if (!div || !hide || div.querySelector('input')) return;
    var c = document.createElement('input');
    c.type = 'color';
    c.value = /^#[0-9a-fA-F]{6}$/.test(hide.value) ? hide.value : '#ffa200';
    c.onchange = function () { hide.value = c.value; };
    div.appendChild(c);
}

/* The plan's members (gvVipInfo): rows whose card (the 卡号 column) is in pageSelectVip are ticked; each tick
   rewrites pageSelectVip (comma-separated card numbers), and the header box sets pageCheckAllVip. */
function func_CheckedByVip() {
    var g = _el('gvVipInfo'), sel = _el('pageSelectVip'), all = _el('pageCheckAllVip');
    if (!g || !sel || !g.rows.length) return;
    var col = 1;
    Array.prototype.forEach.call(g.rows[0].cells, function (c, i) { if (/卡号/.test(c.textContent)) col = i; });
    function box(r) { return r.cells[0] && r.cells[0].querySelector('input[type=checkbox]'); }
    var cards = sel.value.split(',');
    Array.prototype.forEach.call(g.rows, function (r, i) {
        if (i > 0 && box(r) && r.cells[col]) box(r).checked = cards.indexOf(trim(r.cells[col].textContent)) >= 0;
    });
    g.addEventListener('change', function (ev) {
        if (ev.target.type !== 'checkbox') return;
        var head = box(g.rows[0]);
        if (ev.target === head) {
            if (all) all.value = head.checked;
            Array.prototype.forEach.call(g.rows, function (r, i) { if (i > 0 && box(r)) box(r).checked = head.checked; });
        }
        var keys = [];
        Array.prototype.forEach.call(g.rows, function (r, i) {
            if (i > 0 && box(r) && box(r).checked && r.cells[col]) keys.push(trim(r.cells[col].textContent));
        });
        sel.value = keys.join(',');
    });
}

/* ---- The print model choice (CommonPage/PrintModelSeleted, in a layer over the sheet) ---- */
/* The print designer for the chosen model (a new one for 缺省模版, value 0) opens over the sheet. */
function GoSettingClick() {
    var m = _el('ddlModel_option'), o = m.options[m.selectedIndex], id = o && o.value !== '0' ? o.value : '';
    var url = 'Default12.aspx?transNo=' + encodeURIComponent(_el('hidTransNo').value) + '&frmId=' + encodeURIComponent(_el('hidFrmId').value)
        + '&modelName=' + encodeURIComponent(id ? o.text : '') + '&tableId=' + encodeURIComponent(id);
    var sheet = Doc.parentModalDialog();
    url = new URL(url, location.href).href;
    window.close(function () { sheet._openTitled('打印设置', url, 900, 600); });
    return false;
}
/* Preview and print: the layer closes and the sheet prints (the browser's print dialog shows its preview). */
function GoPreviewClick() {
    var sheet = Doc.parentModalDialog();
    window.close(function () { sheet.Print(); });
    return false;
}
function GoPrintClick() { return GoPreviewClick(); }

/* ---- The plan and sheet lists' 新增 (PromotionProject, VipScoreRuleSheet, VipScoreGiftSheet, VipCumalativeFullGift,
   VipMarkPlanQuery) ---- */
/* The list's own editor (the one its rows open with operType 2 and 3), for a new one: operType 1, with the list's menuId;
   the list's query runs again when it closes. */
var _newSheetEditors = { PromotionProject: 'PromotionGuide', VipMarkPlanQuery: 'VipMarkPlanInfo' };
function OpenPromotionGuide(menuId) {
    var list = location.pathname.replace(/^.*\//, '').replace(/\.aspx$/i, '');
    var editor = _newSheetEditors[list] || list + 'Set';
    _openLayer(editor + '.aspx?operType=1&menuId=' + encodeURIComponent(menuId) + '&filter=' + new Date().getTime(),
        'dialogWidth=950px;dialogHeight=540px', function () { var q = _el('btnQuery'); if (q) q.click(); });
}

/* ---- The guides' detail grid (PromotionGuide and the member plan editors) ---- */
/* The row clicked in gvList is the line the range and gift buttons work on: hidtxtSelectsGvlistRowID, 1 for the first. */
document.addEventListener('click', function (e) {
    var box = _el('hidtxtSelectsGvlistRowID'), row = e.target.closest ? e.target.closest('#gvList tr') : null;
    if (box && row && row.rowIndex > 0) box.value = row.rowIndex;
});
/* bindScroll: after a cell's edit has posted back, the cursor is in that cell again. */
document.addEventListener('focusin', function (e) {
    try { if (e.target.id) sessionStorage.setItem('lastFocus', location.pathname + '|' + e.target.id); } catch (x) { }
});
function bindScroll() {
    var v = (sessionStorage.getItem('lastFocus') || '').split('|'), e = v[0] === location.pathname ? _el(v[1]) : null;
    if (e) { e.scrollIntoView({ block: 'nearest' }); e.focus(); }
}
