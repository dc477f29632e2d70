// Client functions of the DigitalGate portal's master page and its web parts.

// The preview a click on an inbox row has asked for, posted a moment later unless the click was the first of a double-click.
var m_oPreViewTimer = null;

// An inbox row (its hidden fields set by the caller) opens its default connector: the hidden button posts
// (the preview asked for by the double-click's first clicks is dropped).
function ExecuteFunction(buttonId) {
    clearTimeout(m_oPreViewTimer);
    document.getElementById(buttonId).click();
    return false;
}

// An inbox row (its hidden fields set by the caller) opens its preview: the hidden button posts, once no
// double-click has come. In "Jalrevik for today" the index of the process's inbox goes first into the part's hidCurrentRepeaterItem.
function ExecutePreView(buttonId, itemIndex) {
    if (itemIndex != null) {
        document.getElementById(buttonId.substring(0, buttonId.lastIndexOf('_') + 1) + 'hidCurrentRepeaterItem').value = itemIndex;
    }
    clearTimeout(m_oPreViewTimer);
    m_oPreViewTimer = setTimeout(function () { document.getElementById(buttonId).click(); }, 400);
    return false;
}

// Keeps the tree's scroll position in the master's hidTreeViewScrollPosition (read back by the master).
function TreeViewGetScroll() {
    var oTree = document.getElementById('ctl00_treeView');
    var oPosition = document.getElementById('ctl00_hidTreeViewScrollPosition');
    if (oTree != null && oPosition != null) {
        oPosition.value = oTree.scrollTop;
    }
}

// The password part posts only when the new password and its confirmation are the same.
function ValidateData(current, pwd, confirm) {
    return pwd.value == confirm.value;
}
