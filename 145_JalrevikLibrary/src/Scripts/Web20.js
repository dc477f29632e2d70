// Enter in a text box clicks the given button.
function PerformClick(buttonId, e) {
    var key = e.keyCode || e.which;
    if (key == 13) {
        var btn = document.getElementById(buttonId);
        if (btn) btn.click();
        return false;
    }
    return true;
}

// Lets only digits (and one decimal point when allowDecimal) through; Enter clicks the button.
function ValidateInputAndClick(buttonId, allowDecimal, e, message) {
    var key = e.keyCode || e.which;
    if (key == 13) return PerformClick(buttonId, e);
    if (key < 32) return true;
    var ch = String.fromCharCode(key);
    var target = e.target || e.srcElement;
    if (ch >= '0' && ch <= '9') return true;
    if (allowDecimal && ch == '.' && target.value.indexOf('.') < 0) return true;
    if (message) window.status = message;
    return false;
}
