/* The site's client functions: the code-behinds register calls to them and attach them to controls.
   Included once by every master page and by each page without one (see the masters). */

/* An element by its id, or by the id a server control renders for it (ctl00_..._id). */
function _el(id) {
    if (!id) return null;
    if (typeof id !== 'string') return id;
    return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]');
}

/* The site root (where JS/Common.js is). */
var _root = (document.currentScript && document.currentScript.src || '').replace(/JS\/Common\.js.*$/i, '') || '../../';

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
    _dlgs.push({ mask: mask, frame: frame, bar: bar, onClose: onClose, args: args });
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
   itself in a layer asks its opener to close it; a menu page (in the main frame's content frame) gives way to the home
   page; otherwise the window closes. */
window.close = function (callback) {
    var d = _dlgs.pop();
    if (d) {
        var posted = _posted;
        try { if (d.onClose) d.onClose(d.frame.contentWindow); } catch (e) { }
        if (typeof callback === 'function') callback();
        _runWaiting(posted);
        /* hidden now, removed once the closing page's script has run on: "parent.close(); parent.document...click()" */
        d.mask.style.display = 'none';
        setTimeout(function () { d.mask.parentNode.removeChild(d.mask); }, 0);
        return;
    }
    if (window.frameElement && parent !== window && parent._dlgs && parent._dlgs.length) {
        parent.close(callback);
        return;
    }
    if (window.frameElement && window.frameElement.id === 'mainContent') {
        location.href = _root + 'MainPage/Home.aspx';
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

/* showModalDialog held its caller until the dialog closed, so the code goes on after it counting on that
   ("showModalDialog(...); document.getElementById('btnQuery').click();": the list is queried once the dialog is
   closed). While a layer is open over this page, the page's own clicks (not the layer's) and form submits wait;
   they run when its last layer closes, unless the closing dialog has posted this page back itself (its refresh or
   choice). */
var _waiting = [], _posted = 0;
function _wait(fn) {
    if (!_dlgs.length) return false;
    _waiting.push(fn);
    return true;
}
function _runWaiting(posted) {
    if (_dlgs.length) return;
    var fns = _waiting;
    _waiting = [];
    if (_posted !== posted) return;
    fns.forEach(function (fn) { try { fn(); } catch (e) { } });
}
(function () {
    var click = HTMLElement.prototype.click, submit = HTMLFormElement.prototype.submit;
    HTMLElement.prototype.click = function () {
        var el = this;
        var ours = el.ownerDocument === document && !_dlgs.some(function (d) { return d.mask.contains(el); });
        if (ours && _wait(function () { el.click(); })) return;
        if (el.form && /^(submit|image)$/.test(el.type)) _posted++;
        click.call(el);
    };
    HTMLFormElement.prototype.submit = function () {
        var f = this, t = f.elements.__EVENTTARGET, a = f.elements.__EVENTARGUMENT, tv = t && t.value, av = a && a.value;
        if (_wait(function () { if (t) t.value = tv; if (a) a.value = av; f.submit(); })) return;
        _posted++;
        submit.call(f);
    };
})();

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

/* A marketing plan's sub-page (VipMarkPlanCertInfo, VipMarkPlanStoredInfo) takes the plan page's hidMkPlanInfo into its
   own hidMkPlanInfo when it opens (a sub-page without one takes nothing). */
function GetParentMkInfo() {
    var plan = Doc.parentModalDialog(), own = document.querySelector('[id$="hidMkPlanInfo"]');
    if (!own || !plan || plan === window) return;
    var source = plan.document.querySelector('[id$="hidMkPlanInfo"]');
    if (source) own.value = source.value;
}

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

/* A postback of target with argument, as __doPostBack makes it (also on a page without it). */
function _postBack(target, arg) {
    if (typeof __doPostBack === 'function') { __doPostBack(target, arg); return; }
    var f = document.forms[0];
    ['__EVENTTARGET', '__EVENTARGUMENT'].forEach(function (n, i) {
        var e = f.elements[n];
        if (!e) { e = document.createElement('input'); e.type = 'hidden'; e.name = n; f.appendChild(e); }
        e.value = i ? arg : target;
    });
    f.submit();
}

/* The opener refreshes after a layer's save or close ("parent.ExecFun()"): it posts back with the argument "Load",
   on which its Page_Load runs its query again (VipType, VipInfo, VipGoods, the Duduct*Set lists...). */
function ExecFun() { _postBack('', 'Load'); }
/* A dialog's save ("parent.ExecFunRefresh();parent.close();": DeliveryStaffListInput, SaleManInput): the opener's list
   refreshes (its btnRefresh, else as ExecFun) once the dialog has closed. */
function ExecFunRefresh() {
    var b = _el('btnRefresh');
    if (b) b.click();
    else ExecFun();
}

/* The layers' close scripts reach their opener's form as aspnetForm (window.dialogArguments.aspnetForm[refreshId]),
   the name ASP.NET gives a master page's form: it is the page's form. */
try {
    Object.defineProperty(window, 'aspnetForm', {
        configurable: true,
        get: function () { return document.getElementById('aspnetForm') || document.forms[0]; }
    });
} catch (e) { }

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
/* A layer whose list chooses one row by its click (data-selbox, no tick boxes: Role's and Customize's 权限复制) opens
   with no row chosen: the boxes that list fills are emptied. */
function openDiv(id) {
    var e = _show(id, true);
    if (!e) return;
    e.classList.add('dlg-panel');
    e.querySelectorAll('table[data-selbox]').forEach(function (g) {
        if (_hasTickBoxes(g)) return;
        g.getAttribute('data-selbox').split(',').forEach(function (b) { var box = _el(trim(b)); if (box) box.value = ''; });
    });
}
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

/* An input's check on leaving it, by its callers: 6 a code box (UCBaseCode, UCBranchNo, UCPromotionProject: one code
   or several joined by ',', which keeps what is typed but quotes), 2 and 14 a whole number of 0 or more (days, digits,
   steps), 27 an integer, 9 a percentage (0-100), 1 and 10 a number (amounts, points). */
function checkObject(obj, type) {
    var v = trim(obj.value);
    if (v === '') return true;
    if (type === 6) {
        if (!/['"]/.test(v)) return true;
        alert('请输入正确的编码！');
        obj.value = '';
        obj.focus();
        return false;
    }
    var ok = type === 27 ? /^-?\d+$/.test(v) : type === 2 || type === 14 ? /^\d+$/.test(v) : !isNaN(Number(v));
    if (ok && type === 9) ok = Number(v) >= 0 && Number(v) <= 100;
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
/* A grid with data-selbox whose rows have no tick box: a row's click chooses the row (marked row-on). Its key (the cell
   data-selcol names) goes into the box; data-selbox may name several boxes, each filled from the cell data-selcol
   names in the same place ("Hyearmonth,Hcodeid" from "0,1"; -1 is the row's last cell); data-selkey builds the first
   box's key from the row's cells ("{0}&branch_name={1}": the cells 0 and 1). */
function _cellText(r, i) {
    var c = r.cells[i < 0 ? r.cells.length + i : i];
    return c && c.tagName === 'TD' ? trim(c.textContent || (c.querySelector('input') || {}).value) : '';
}
/* Whether a grid's rows start with a tick box (its own rows, not those of a grid inside it). */
function _hasTickBoxes(g) {
    return !!g.querySelector(':scope > tbody > tr > td:first-child input[type=checkbox]');
}
document.addEventListener('click', function (ev) {
    var r = ev.target.closest ? ev.target.closest('tr') : null, g = r && r.closest('table');
    if (!g || !g.hasAttribute('data-selbox') || !r.cells[0] || r.cells[0].tagName !== 'TD') return;
    if (_hasTickBoxes(g)) return;
    var cols = (g.getAttribute('data-selcol') || '1').split(','), key = g.getAttribute('data-selkey');
    g.getAttribute('data-selbox').split(',').forEach(function (id, i) {
        var box = _el(trim(id));
        if (!box) return;
        box.value = key && !i ? key.replace(/\{(\d+)\}/g, function (m, n) { return _cellText(r, +n); })
            : _cellText(r, parseInt(cols[i] || cols[0], 10));
    });
    Array.prototype.forEach.call(g.rows, function (x) { x.classList.toggle('row-on', x === r); });
});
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
/* The promotion's rule radio (a master-page client id such as ctl00_MPContent_rdoDD) is the checked one, and so is
   its range radio (group Range), the one whose tooltip is the plan's range flag (A, C, B, I). */
function ShowModeByRule(radioId, rangeFlag) {
    var r = _el(radioId) || _el(radioId.replace(/^.*_/, ''));
    if (r) r.checked = true;
    document.querySelectorAll('input[type=radio][name$="Range"]').forEach(function (g) {
        if (rangeFlag && (g.title || g.parentNode.title) === rangeFlag) g.checked = true;
    });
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
   approval (btnApprove; asked first after a plain save). Without a message: the sheet masters' 新增 and 返回, and
   返回 of the editors that keep hidReturnUrl (ItemComposeInput). */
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
   into IDSNO, both comma-separated, as the save reads them; kept current on each tick. A table without right boxes
   (Customize: one box a menu) gives its menus' ids: a page row's groupI, a module's groupM. */
function getSel() {
    var on = [], off = [], rights = document.querySelectorAll('input[rid]');
    rights.forEach(function (c) {
        if (!c.disabled) (c.checked ? on : off).push(c.getAttribute('rid'));
    });
    if (!rights.length) document.querySelectorAll('input[type=checkbox][groupM]:not([grantGroup])').forEach(function (c) {
        if (!c.disabled) (c.checked ? on : off).push(c.getAttribute('groupI') || c.getAttribute('groupM'));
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
/* The row clicked in gvList is the line the range and gift buttons work on (hidtxtSelectsGvlistRowID) and the one its
   删除行 takes (hidIsDeleteRow): 1 for the first. */
document.addEventListener('click', function (e) {
    var row = e.target.closest ? e.target.closest('#gvList tr') : null;
    if (row && row.rowIndex > 0) ['hidtxtSelectsGvlistRowID', 'hidIsDeleteRow'].forEach(function (id) { if (_el(id)) _el(id).value = row.rowIndex; });
});
/* bindScroll: after a cell's edit has posted back, the cursor is in that cell again. */
document.addEventListener('focusin', function (e) {
    try { if (e.target.id) sessionStorage.setItem('lastFocus', location.pathname + '|' + e.target.id); } catch (x) { }
});
function bindScroll() {
    var v = (sessionStorage.getItem('lastFocus') || '').split('|'), e = v[0] === location.pathname ? _el(v[1]) : null;
    if (e) { e.scrollIntoView({ block: 'nearest' }); e.focus(); }
}

/* ---- Functions several pages' code calls ---- */
/* A message box. */
function Alert(msg) { alert(msg); }

/* Byte length, a Chinese character counting two (the length checks of CompanyInfo, SupplierInput). */
String.prototype.lenB = function () { return this.replace(/[^\x00-\xff]/g, 'xx').length; };

/* The date pair of UCCalendar/UCOperDate: the begin date may not be after the end date. */
function CheckDate(beginId, endId) {
    var b = _el(beginId), e = _el(endId);
    if (!b || !e || trim(b.value) === '' || trim(e.value) === '') return true;
    if (trim(b.value) <= trim(e.value)) return true;
    alert('开始日期不能大于结束日期');
    return false;
}

/* A page's name (Role, BasicCode...), for the checks that several pages share. */
function _pageName() { return location.pathname.replace(/^.*\//, '').replace(/\.aspx$/i, ''); }
function _fail(msg, focusId) {
    alert(msg);
    var f = _el(focusId);
    if (f) try { f.focus(); } catch (e) { }
    return false;
}

/* The save button's check before the server's save (AccountingCode, BranchArea, Role, FuncKeySetting): what each
   save refuses before it looks in the database, with its message. */
function SaveCheck() {
    var page = _pageName();
    if (page === 'AccountingCode') {
        if (trim(_valueOf('txtPayName')) === '') return _fail('请输入账务代码名称！', 'txtPayName');
        if (trim(_valueOf('txtPayWay')).indexOf(' ') >= 0) return _fail('编码不允许有空格！', 'txtPayWay');
    } else if (page === 'BranchArea') {
        var code = _el('txtCodeID');
        if (trim(_valueOf('txtCodeName')) === '') return _fail('请输入区域名称！', 'txtCodeName');
        if (code && !code.disabled && trim(code.value).length !== 2) return _fail('请输入两位的区域编码！', 'txtCodeID');
    } else if (page === 'Role') {
        /* a new role (no role chosen) whose code is taken: the save refuses it */
        var role = trim(_valueOf('txtRoleNO'));
        if (trim(_valueOf('hidRolesNo')) === '' && role !== '' && window.ProCode_Adm_Role) {
            var r = ProCode_Adm_Role.IsHaveRole(role);
            if (r && r.value === '1') return _fail('存在相同编码的角色，请重新输入！', 'txtRoleNO');
        }
    }
    return true;
}

/* The code dialogs' save check (BasicCode, BranchCostType, JCType, VisitSubject): a new one has an empty hidClsNo. */
function SaveCheckCode() {
    var page = _pageName(), isNew = trim(_valueOf('hidClsNo')) === '';
    var code = trim(_valueOf('txtCodeID')), name = trim(_valueOf('txtCodeName'));
    if (page === 'BasicCode') {
        if (code.indexOf('99') === 0)
            return _fail(isNew ? '以99开头的编码为系统编码,请重新输入编码！' : '以99开头的编码为系统编码,不允许修改！', 'txtCodeID');
        if (name === '') return _fail('请输入代码名称！', 'txtCodeName');
    } else if (page === 'JCType') {
        if (name === '') return _fail('请输入代码名称！', 'txtCodeName');
    } else if (page === 'VisitSubject') {
        if (!/^-?\d+$/.test(trim(_valueOf('txtVisitcycle')))) return _fail('周期只能为正整数！', 'txtVisitcycle');
        if (trim(_valueOf('txtVisitstd')) === '') return _fail('回访标准不能为空！', 'txtVisitstd');
        if (isNew && code === '') return _fail('主题编码不能为空！', 'txtCodeID');
    }
    return true;
}

/* The copy's save (Role, Customize: hidRolesNo,hidSelectRoleId; Operator: hidOperatorID,hidOperatorsID): the one
   copied to and the one(s) copied from are chosen. */
function CopySaveCheck(ids) {
    var ok = String(ids).split(',').every(function (id) { return trim(_valueOf(id)) !== ''; });
    if (!ok && _el('hidCheckedOper')) ok = trim(_valueOf(ids.split(',')[0])) !== '' && trim(_valueOf('hidCheckedOper')) !== '';
    if (!ok) alert('请先选择一条记录！');
    return ok;
}

/* The targets' 删除 (TargetSetting, VipTargetSetting; onclick="DeleteValidate();" before the button's own postback):
   a target must be chosen and the delete confirmed, else the postback that follows is let go. */
function DeleteValidate() {
    var chosen = ['Hyearmonth', 'Hcodeid', 'Htimetype', 'Hplantype'].every(function (id) { return !_el(id) || trim(_valueOf(id)) !== ''; });
    if (chosen ? confirm('确定要删除吗？') : (alert('请选择一条数据'), false)) return true;
    var pb = window.__doPostBack;
    window.__doPostBack = function () { window.__doPostBack = pb; };
    setTimeout(function () { window.__doPostBack = pb; }, 0);
    return false;
}

/* 设置 (the columns of ItemComposeInput, ItemElementSetInput, WshopMultiUnitInput): nothing to check first; the
   server opens the column settings. */
function ColumnSetting() { return true; }

/* An export's file (ExportFiles/...) is fetched. */
function Export(file) {
    if (!file) return;
    var a = document.createElement('a');
    a.href = new URL(file.replace(/\\/g, '/'), new URL(_root, location.href)).href;
    a.download = file.replace(/^.*[\/\\]/, '');
    document.body.appendChild(a);
    a.click();
    a.parentNode.removeChild(a);
}

/* The sheet masters run their functions (ExecFunc) from a postback of ctl00_btnSet with the function's name. */
function GetFunc(name) { _postBack('ctl00_btnSet', name); }

/* A sale sheet (SO/RI) after its approval, a sale order after its save (no approval asked): the message. */
function SalePayment(msg) { if (msg) alert(msg); }
function TotSumAmt(msg) { if (msg) alert(msg); }
/* A code typed in a sheet master's detail row opens the item picker after MasterValiad (SheetDetailPage.Master.cs,
   SheetDetailPageNew.Commands.Master.cs): the sheet's header is checked by its save (SaveSheet), so the picker opens. */
function MasterValiad() { return true; }

/* The detail grid after an unknown code: key 37 (left) puts the cursor back into the cell left of the last one
   focused (the code's cell), other keys into that cell. */
document.addEventListener('focusin', function (ev) { if (ev.target.id) document.lastFocusElementId = ev.target.id; });
function keyboardEventHandler(keyCode, id) {
    var last = (sessionStorage.getItem('lastFocus') || '').split('|');
    var e = _el(id) || _lastFocus || (last[0] === location.pathname ? _el(last[1]) : null);
    if (!e || !e.closest) return;
    if (keyCode === 37) {
        var cell = e.closest('td'), prev = cell && cell.previousElementSibling;
        while (prev && !prev.querySelector('input[type=text]:not([disabled])')) prev = prev.previousElementSibling;
        if (prev) e = prev.querySelector('input[type=text]:not([disabled])');
    }
    try { e.focus(); e.select(); } catch (x) { }
}

/* A query box's hint (BaseMoreSelect): cleared on focus, back when left empty. */
function cls(id, hint) {
    var e = _el(id);
    if (e && e.value === hint) { e.value = ''; e.style.color = ''; }
}
function res(id, hint) {
    var e = _el(id);
    if (e && trim(e.value) === '') { e.value = hint; e.style.color = 'silver'; }
}

/* A picker gives its choice to the page that opened it (its opener's box, then the opener's button that reads it),
   and closes: VipRechargePresent a plan's flow id, VipRechargeSpec a special plan's number and name (opened with a
   HidButtonID, its number as the return value), the entry pages (VipBatchScoreEncourageVal, VipGiftGoodsSelect) their
   entries as the return value. */
function RetSelValue(a, b) {
    var o = Doc.parentModalDialog(), page = _pageName();
    function set(id, v) { var e = o._el && o._el(id); if (e) e.value = v == null ? '' : v; return e; }
    function click(ids) { for (var i = 0; i < ids.length; i++) { var e = o._el && o._el(ids[i]); if (e) return e; } return null; }
    var btn = null;
    if (page === 'VipRechargePresent') {
        set('hidSelectFlowId', a);
        btn = click(['btnSelectType']);
    } else if (page === 'VipRechargeSpec' && !/[?&]HidButtonID=/.test(location.search)) {
        set('hidSelectPlanNo', a);
        set('hidSelectPlanName', b);
        btn = click(['btnSelectTypeSpec', 'btnSelectType']);
    } else if (page === 'VipGiftGoodsSelect') {
        window.returnValue = ['hidSheet_No', 'txtPStartDate', 'txtPEndDate', 'txtPNum'].map(_valueOf).join(',');
    } else {
        window.returnValue = a !== undefined ? a : _valueOf('txtPNum');
    }
    window.close(btn ? function () { btn.click(); } : null);
}

/* A dialog page after "save and add another": the layer's title is the page's (lblTitle: 新增, 复制新增...). */
function setDialogTitle() {
    var t = _el('lblTitle'), title = t ? trim(t.textContent || t.value) : document.title;
    if (title) document.title = title;
    try {
        (parent._dlgs || []).forEach(function (d) {
            if (d.frame === window.frameElement && d.bar) d.bar.firstChild.nodeValue = title;
        });
    } catch (e) { }
}

/* A certificate row's link opens it for 修改: 礼券设置 (GiftCertificateSet) in its editor GiftCertificateSetDetail (the
   certificate type as parCertCode); elsewhere the row is the chosen one (hidGiftNo) and opens in the page's own edit
   panel: the page's OpenModify (客户礼券生成), else its 修改 (赠品方案's btnModify, whose server handler opens it). */
function ModifyModel(no) {
    if (_pageName() === 'GiftCertificateSet') {
        var menu = /[?&]menuId=([^&]*)/i.exec(location.search);
        location.href = 'GiftCertificateSetDetail.aspx?menuId=' + (menu ? menu[1] : '3201') + '&parCertCode=' + encodeURIComponent(no) + '&CertCls=';
        return;
    }
    var box = _el('hidGiftNo');
    if (box) box.value = no;
    if (typeof OpenModify === 'function') OpenModify(no);
    else if (_el('btnModify')) _el('btnModify').click();
}

/* The target's year/month (AddTarget, VipAddTarget): the save reads hidYearMonth. */
function setYearMonthText() {
    var t = _el('txtYearMonth'), h = _el('hidYearMonth');
    if (t && h) h.value = trim(t.value);
}
/* A date box's onPicked (the old picker's event) runs when its date is chosen. */
document.addEventListener('change', function (ev) {
    var code = ev.target.getAttribute && ev.target.getAttribute('onPicked');
    if (code) new Function(code).call(ev.target);
});

/* The Alipay settings (SystemSetting, MobilePaySetting, BranchPaySetting): version 1.0 takes the partner id and MD5
   key, 2.0 the app id, authorization, keys and discount mode; the other version's fields are hidden. */
var _zfbFields = { 1: ['txtPartnerID', 'txtMD5KEY'], 2: ['txtAppID', 'UseAliPayAuthorization', 'txtPrivateKey', 'txtPublicKey', 'ddlDisMode'] };
function _zfbShow(version) {
    var all = _zfbFields[1].concat(_zfbFields[2]).map(_el).filter(Boolean);
    [1, 2].forEach(function (v) {
        _zfbFields[v].forEach(function (id) {
            var e = _el(id);
            if (!e) return;
            /* the field's own row or wrapper (with its caption) when it holds no field of the other version */
            var w = e.closest('tr') || e.parentNode, others = all.filter(function (o) { return o !== e && w.contains(o); });
            if (w === document.body || w.tagName === 'FORM' || others.some(function (o) { return _zfbFields[v].map(_el).indexOf(o) < 0; })) w = e;
            w.style.display = v === version ? '' : 'none';
        });
    });
    var r = _el('rdoZfb' + version);
    if (r) r.checked = true;
}
function setZfb1() { _zfbShow(1); }
function setZfb2() { _zfbShow(2); }

/* 单据设置's and 配送设置's 还原默认 (their code calls it after the reset): the reset is logged in 操作日志 under the page's
   title, through BasePage's [AjaxMethod], as their 保存 logs each setting. */
function SheetSettingLog() { BasePage.SheetSettingLog(document.title); }

/* 数据清理's 保存 (its code calls it after ShowData): each row's day box (txtDateN) is open only while the row is ticked,
   as CheckBox_CheckedChanged does on the server. */
var _cleanDays = { ckPosFlow: 1, ckPosLog: 2, ckIcFlow: 3, ckSysLog: 5, ckSheet: 6, ckPay: 7, ckExportFile: 8, ckCmData: 9 };
function checkItems() {
    for (var ck in _cleanDays) {
        _el('txtDate' + _cleanDays[ck]).disabled = !_el(ck).checked;
    }
}

/* A tree's click (ItemPlace, StoreInfo, JCPlan): the node's own postback shows its list; the row chosen in the
   old list (hidClsNo) is let go, so 修改/删除 don't act on a row the new list does not show. */
function tree_cilck() {
    var ev = window.event, a = ev && ev.target && ev.target.closest ? ev.target.closest('a') : null;
    if (a && /__doPostBack/.test(a.getAttribute('href') || '')) {
        var h = _el('hidClsNo');
        if (h) h.value = '';
    }
}
/* After a role's save (Role's 新增 / 修改, Role and Customize's 权限复制): the role saved (hidRolesNo) is chosen in the
   role tree, whose nodes read "[number]name", by its node's own click, once the save's message (BasePage.Alert's, 200 ms
   on) has been shown. */
function SelectLastRole() {
    var no = trim(_valueOf('hidRolesNo'));
    var node = Array.prototype.filter.call(document.querySelectorAll('a[href*="TVRoles"]'), function (a) { return no !== '' && a.textContent.indexOf('[' + no + ']') === 0; })[0];
    if (node) setTimeout(function () { node.click(); }, 200);
}

/* ---- The rights tables (Role, Customize; ItemPrintSettings' print ticks): a module's bar row (its box: groupM; a
   box per right: grantGroup), the rows of its pages (name = the module; first box groupM,groupI; a box per right:
   rid = page_grantN); the ticks reach IDS/IDSNO (getSel) and mark the rights as changed (hidIsSave). ---- */
function _rightBoxes(attr, value) {
    return Array.prototype.slice.call(document.querySelectorAll('input[type=checkbox][' + attr + '="' + value + '"]'));
}
function _rightsChanged() {
    var s = _el('hidIsSave');
    if (s) s.value = '1';
    if (_el('IDS') && _el('IDSNO')) getSel();
}
/* Each page row's first box is ticked when all its rights are, the module's box when all its pages' boxes are. */
function _rightsSync(groupM) {
    _rightBoxes('groupM', groupM).forEach(function (c) {
        var gi = c.getAttribute('groupI');
        if (!gi || c.hasAttribute('rid')) return;
        var rs = _rightBoxes('groupI', gi).filter(function (r) { return r.hasAttribute('rid') && !r.disabled; });
        if (rs.length) c.checked = rs.every(function (r) { return r.checked; });
    });
    var rows = _rightBoxes('groupM', groupM).filter(function (c) { return c.getAttribute('groupI') && !c.hasAttribute('rid'); });
    _rightBoxes('groupM', groupM).forEach(function (c) {
        if (!c.getAttribute('groupI') && !c.hasAttribute('grantGroup') && rows.length) c.checked = rows.every(function (r) { return r.checked; });
        var g = c.getAttribute('grantGroup');
        if (g != null) {
            var col = _rightBoxes('groupM', groupM).filter(function (r) { return new RegExp('_grant' + g + '$').test(r.getAttribute('rid') || '') && !r.disabled; });
            if (col.length) c.checked = col.every(function (r) { return r.checked; });
        }
    });
}
/* A right's box: another right of a page needs its 打开 (grant0); without 打开 the page has no rights. */
function checkOpen(cb) {
    var rid = cb.getAttribute('rid') || '', gi = cb.getAttribute('groupI'), open = /_grant0$/.test(rid);
    if (gi) {
        _rightBoxes('groupI', gi).forEach(function (r) {
            var id = r.getAttribute('rid') || '';
            if (!id || r.disabled) return;
            if (!open && cb.checked && /_grant0$/.test(id)) r.checked = true;
            if (open && !cb.checked) r.checked = false;
        });
    }
    _rightsSync(cb.getAttribute('groupM'));
    _rightsChanged();
    return true;
}
/* A page row's first box: all its rights. */
function CheckItems(cb) {
    _rightBoxes('groupI', cb.getAttribute('groupI')).forEach(function (r) { if (r.hasAttribute('rid') && !r.disabled) r.checked = cb.checked; });
    _rightsSync(cb.getAttribute('groupM'));
    _rightsChanged();
}
/* A module's box: all rights of its pages (loaded first where the table shows only the module's bar). */
function CheckMoudle(cb) {
    var m = cb.getAttribute('groupM');
    _loadModule(m);
    _rightBoxes('groupM', m).forEach(function (r) { if (!r.disabled) r.checked = cb.checked; });
    _rightsChanged();
}
/* 全选 (cbAll, whose click reaches its span): every module's box on the page, as a click on each would (CheckMoudle). */
function CheckAllRights(cb) {
    if (!cb || cb.type !== 'checkbox') return;
    document.querySelectorAll('input[type=checkbox][groupM]:not([groupI]):not([grantGroup])').forEach(function (m) {
        if (m.disabled) return;
        m.checked = cb.checked;
        CheckMoudle(m);
    });
}
/* A right's box in the module's bar: that right of all its pages. */
function grantGroupClick(cb) {
    var m = cb.getAttribute('groupM'), g = cb.getAttribute('grantGroup');
    _loadModule(m);
    _rightBoxes('groupM', m).forEach(function (r) {
        var id = r.getAttribute('rid') || '';
        if (r.disabled || !new RegExp('_grant' + g + '$').test(id)) return;
        r.checked = cb.checked;
        if (cb.checked && g !== '0') {
            var open = _rightBoxes('rid', id.replace(/_grant\d+$/, '_grant0'))[0];
            if (open && !open.disabled) open.checked = true;
        }
        if (!cb.checked && g === '0') _rightBoxes('groupI', r.getAttribute('groupI')).forEach(function (o) { if (o.hasAttribute('rid') && !o.disabled) o.checked = false; });
    });
    _rightsSync(m);
    _rightsChanged();
}
/* The module's bar row (click): its pages' rows fold or unfold; the first time, a module whose rows the server did
   not write gets them from the page's GetChildModules. */
function ShowMoudle(tr, menu) {
    var ev = window.event;
    if (ev && ev.target && /^(INPUT|A)$/.test(ev.target.tagName)) return;
    if (_loadModule(menu)) return;
    var rows = Array.prototype.filter.call(tr.parentNode.rows, function (r) { return r !== tr && r.getAttribute('name') === menu; });
    var hide = rows.some(function (r) { return r.style.display !== 'none'; });
    rows.forEach(function (r) { r.style.display = hide ? 'none' : ''; });
}
/* Writes a module's page rows under its bar from the page's GetChildModules(roleId, module); true when it did. */
function _loadModule(menu) {
    var bar = _el('img' + menu), tr = bar && bar.closest('tr');
    if (!tr) {
        var box = _rightBoxes('groupM', menu).filter(function (c) { return !c.getAttribute('groupI') && !c.hasAttribute('grantGroup'); })[0];
        tr = box && box.closest('tr');
    }
    if (!tr || Array.prototype.some.call(tr.parentNode.rows, function (r) { return r.getAttribute('name') === menu; })) return false;
    var cls = window.ProCode_Adm_Role || window.ProCode_Adm_Customize;
    if (!cls || !cls.GetChildModules) return false;
    var res = cls.GetChildModules(_valueOf('hidRolesNo'), menu), list;
    try { list = new Function('return ' + res.value)(); } catch (e) { return false; }
    if (!list || !list.length) return false;
    var after = tr;
    list.forEach(function (p) {
        var row = document.createElement('tr');
        row.setAttribute('name', p.row_name);
        var first = document.createElement('td');
        first.className = 'roleTb';
        first.align = 'left';
        first.width = '150';
        first.innerHTML = '&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;';
        var cb = document.createElement('input');
        cb.type = 'checkbox';
        cb.setAttribute('groupM', p.groupM);
        cb.setAttribute('groupI', p.groupI);
        cb.setAttribute('onclick', 'CheckItems(this)');
        cb.checked = p.checked === '1';
        first.appendChild(cb);
        var label = document.createElement('span');
        label.innerHTML = p.menu_name;
        first.appendChild(label);
        row.appendChild(first);
        (p.grants || []).forEach(function (g) {
            var td = document.createElement('td');
            td.width = '70';
            td.align = 'center';
            if (g.grant === '1') {
                var r = document.createElement('input');
                r.type = 'checkbox';
                r.setAttribute('groupM', p.groupM);
                r.setAttribute('groupI', p.groupI);
                r.setAttribute('rid', g.cbId);
                r.setAttribute('onclick', 'return checkOpen(this);');
                r.checked = g.checked === '1';
                td.appendChild(r);
            } else {
                var i = document.createElement('img');
                i.src = _root + 'Images/sys_discheckbox.bmp';
                td.appendChild(i);
            }
            row.appendChild(td);
        });
        after.parentNode.insertBefore(row, after.nextSibling);
        after = row;
    });
    if (_el('IDS') && _el('IDSNO')) getSel();
    return true;
}

/* 返利提成 / 营业员提成's 保存 through the page's methods: the period's flows (CheckSaleFlow, noFlowText when none), a run
   number (GetDudctSheetNo), then the run (RunDeduct, with the page's own further arguments). */
function saveDeduct(page, noFlowText, more) {
    var begin = _el('ucOperDateStart_txtBeginDate').value, end = _el('ucOperDateStart_txtEndDate').value, branch = _el('ucWarehouse_txtNO').value;
    if (page.CheckSaleFlow(begin, end, branch).value == '0') { alert(noFlowText); return false; }
    var no = page.GetDudctSheetNo(begin, end).value;
    if (!no) { alert('生成提成单号失败!'); return false; }
    alert(page.RunDeduct.apply(page, [begin, end, branch, no, begin, end].concat(more || [])).value == 'true' ? '计算完成!' : '计算失败!');
    return false;
}

/* 礼券批量生成 / 客户礼券批量生成: the answer of the page's CreateData, its code in words, or its text. */
function giftBatchAnswer(r) {
    var codes = { '10': '请选择会员！', '6': '券面金额必须大于0！', '1': '请输入起始号码！', '2': '请输入步长！', '3': '请输入数量！',
        '7': '请输入每人张数！', '4': '礼券号长度不能超过20位！', '9': '数量必须等于所选会员数乘以每人张数！',
        '5': '要生成的礼券号已存在，请重新输入！', '8': '要生成的礼券号已存在，请重新输入！' };
    return r.error ? r.error.Message : codes[r.value] || r.value;
}

/* A page's 返回/关闭 (ModifyPwd's code names it): closes as window.close() does. */
function CloseTabPage() {
    window.close();
}

/* A grid whose code reads the rows left out (BatchToSave's hidNSelectedCards): data-selnot names the box that holds the
   keys (cell data-selcol, joined by data-selsep) of its unticked rows, keeping those of rows on the grid's other pages;
   a row whose key the box holds shows unticked when the grid shows again. */
function _selNotRows(g, each) {
    var col = parseInt(g.getAttribute('data-selcol') || '1', 10);
    Array.prototype.forEach.call(g.rows, function (r) {
        var c = r.cells[0] && r.cells[0].querySelector('input[type=checkbox]');
        if (c && r.cells[col] && r.cells[col].tagName === 'TD') each(c, trim(r.cells[col].textContent));
    });
}
document.addEventListener('change', function (ev) {
    var g = ev.target.type === 'checkbox' && ev.target.closest('table[data-selnot]'), box = g && _el(g.getAttribute('data-selnot'));
    if (!box) return;
    var sep = g.getAttribute('data-selsep') || ',', shown = [], left = [];
    _selNotRows(g, function (c, key) { shown.push(key); if (!c.checked) left.push(key); });
    box.value = box.value.split(sep).filter(function (k) { return k && shown.indexOf(k) < 0; }).concat(left).join(sep);
});
document.addEventListener('DOMContentLoaded', function () {
    document.querySelectorAll('table[data-selnot]').forEach(function (g) {
        var box = _el(g.getAttribute('data-selnot')), left = box ? box.value.split(g.getAttribute('data-selsep') || ',') : [];
        _selNotRows(g, function (c, key) { if (left.indexOf(key) >= 0) c.checked = false; });
    });
});

/* A grid (or an element around grids) with data-rowbox="hidIsDeleteRow": a row's click puts the row's number, 1 for
   the first, in that box (as the code's delete reads it) and marks the row. */
document.addEventListener('click', function (e) {
    var r = e.target.closest ? e.target.closest('tr') : null, holder = r && r.closest('[data-rowbox]');
    var box = holder && _el(holder.getAttribute('data-rowbox'));
    if (!box || r.rowIndex < 1 || !r.cells[0] || r.cells[0].tagName !== 'TD') return;
    box.value = r.rowIndex;
    Array.prototype.forEach.call(r.parentNode.rows, function (x) { x.classList.toggle('row-on', x === r); });
});

/* 积分规则单 / 积分赠送单 / 累计满赠's 选择商品: the picker of the sheet's range (hidtxtRangeFlag: C classes, B brands, I goods) fills
   hidtxtSelects, and hidbtnSelects puts its choice into gvList. */
function SelectRangeItems() {
    var range = _el('hidtxtRangeFlag').value;
    var picker = range === 'C' ? 'BaseMoreSelect.aspx?type_no=Cls' : range === 'B' ? 'BaseMoreSelect.aspx?type_no=Brand' : 'ItemSelect.aspx?mutilFlag=1';
    PopWindow('../../CommonPage/' + picker + '&HidButtonID=hidbtnSelects', 'dialogWidth=800px;dialogHeight=480px;title=选择', 'hidtxtSelects');
    return false;
}

/* A grid with data-selbtn: once a row's click has chosen the row (data-selbox), the button it names is pressed
   (商品成分's btnSelectRow loads the chosen main item's components); a click on the row's link or input is the link's. */
document.addEventListener('click', function (ev) {
    var r = ev.target.closest ? ev.target.closest('tr') : null, g = r && r.closest('table[data-selbtn]');
    if (!g || !r.cells[0] || r.cells[0].tagName !== 'TD' || ev.target.closest('a, input')) return;
    var b = _el(g.getAttribute('data-selbtn'));
    if (b) b.click();
});

/* A dialog's save or 新增 ("parent.Refresh();": ItemLicenceTypeInput): the opener's list is queried again (as ExecFun),
   once the dialog has closed. */
function Refresh() { ExecFun(); }

/* A file box's choice: its file name goes into the box the import reads (hideFileName: 采购向导, 商品税号). */
function takeFileName(input, boxId) {
    var box = _el(boxId);
    if (box) box.value = input.value.replace(/^.*[\\\/]/, '');
}

/* $('#branchDiv').OpenDiv() (盘点申请's store search, after its query): the panel shows again, as openDiv. */
if (window.jQuery) jQuery.fn.OpenDiv = function () { return this.each(function () { openDiv(this.id); }); };

/* A grid with tick boxes and data-clickbox (公告管理's gvMsg: data-selbox HFlowID2 takes the ticked rows' keys for 删除,
   data-clickbox HFlowID the clicked row's for 修改(查看)): a row's click, not on its box, puts the row's key (the cell
   data-selcol names) into that box and marks the row. */
document.addEventListener('click', function (ev) {
    var r = ev.target.closest ? ev.target.closest('tr') : null, g = r && r.closest('table[data-clickbox]');
    var box = g && _el(g.getAttribute('data-clickbox')), key = box && _cellText(r, parseInt(g.getAttribute('data-selcol') || '1', 10));
    if (!box || !key || ev.target.type === 'checkbox') return;
    box.value = key;
    Array.prototype.forEach.call(g.rows, function (x) { x.classList.toggle('row-on', x === r); });
});

/* A grid with data-rowid="hidSBSelectRowID" (计次方案's stores, 礼券设置's four grids, 会员日设置's classes): a row's click puts the row's client id as ASP.NET names
   it ("gvSBList_ctl03" for the second row, the header being ctl01), which the code's delete reads, and marks the row. */
document.addEventListener('click', function (e) {
    var r = e.target.closest ? e.target.closest('tr') : null, g = r && r.closest('table[data-rowid]');
    var box = g && _el(g.getAttribute('data-rowid')), n = r && r.rowIndex + 1;
    if (!box || n < 2 || !r.cells[0] || r.cells[0].tagName !== 'TD') return;
    box.value = g.id + '_ctl' + (n < 10 ? '0' : '') + n;
    Array.prototype.forEach.call(r.parentNode.rows, function (x) { x.classList.toggle('row-on', x === r); });
});
