// The main frame's menu (MainPage/MainFrame.aspx, with MainIndex.aspx in its menu frame): AddMenu opens a page in the
// frame's content frame; its url carries the menu's menuId (MainIndex's menu links, the module navigation, the first
// page, and pages that open a sheet through parent.AddMenu). AddMenuNew opens an outside address in a window of its own.
function AddMenu(id, name, url, mode) {
    window.top.document.getElementById("mainContent").src = url;
    return true;
}

function AddMenuNew(id, name, url, mode) {
    window.open(url, id);
    return true;
}
