// Common client functions of the DigitalGate portal's pages (registered by the master page).

// Shows the element when hidden, hides it when shown (the text trace's activity panels).
function ShowHideObject(id) {
    var oObject = document.getElementById(id);
    if (oObject == null) {
        return false;
    }
    oObject.style.display = (oObject.style.display == 'none') ? '' : 'none';
    return false;
}

// As ShowHideObject, and the expander's image shows minus while the element is shown, plus while hidden.
function ShowHideObjectPlus(id, image, minusUrl, plusUrl) {
    ShowHideObject(id);
    var oObject = document.getElementById(id);
    if (oObject != null && image != null) {
        image.src = (oObject.style.display == 'none') ? plusUrl : minusUrl;
    }
    return false;
}

// Opens the address in a window of its own: the graphic trace (flag true) at the screen's size, the other pages at 800 x 600.
function OpenModalWindow(url, flag) {
    var szFeatures = 'scrollbars=yes, status=no, resizable=yes, ';
    if (flag == true) {
        szFeatures += 'height=' + screen.availHeight + ', width=' + screen.availWidth + ', top=0, left=0';
    }
    else {
        szFeatures += 'height=600, width=800';
    }
    window.open(url, '', szFeatures);
    return false;
}

// Opens the address in a window of its own (the marquee's sensor chart).
function OpenWindowEx(url) {
    return OpenModalWindow(url);
}
