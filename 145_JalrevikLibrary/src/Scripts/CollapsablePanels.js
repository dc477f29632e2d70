// Shows or hides the element with the given id.
function TogglePanel(panelId) {
    var p = document.getElementById(panelId);
    if (p) p.style.display = (p.style.display == 'none') ? '' : 'none';
}
