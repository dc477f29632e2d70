// Client functions of the inboxes' toolbars: the quick filter, the page size, the filter view.

// Shows only the inbox rows (rows marked instance="true") whose description, from, started date and
// instance hold the text of the four boxes (an empty box matches every row); no postback.
function ApplyFilter(descriptionId, fromId, dateId, instanceId) {
    var aFilters = [['insDescription', descriptionId], ['insFrom', fromId], ['insStarted', dateId], ['insID', instanceId]];
    var aRows = document.getElementsByTagName('tr');
    for (var i = 0; i < aRows.length; i++) {
        if (aRows[i].getAttribute('instance') != 'true') {
            continue;
        }
        var bShow = true;
        for (var j = 0; j < aFilters.length; j++) {
            var oBox = document.getElementById(aFilters[j][1]);
            var szText = (oBox == null) ? '' : oBox.value.replace(/^\s+|\s+$/g, '').toLowerCase();
            var szValue = (aRows[i].getAttribute(aFilters[j][0]) || '').toLowerCase();
            if (szText != '' && szValue.indexOf(szText) < 0) {
                bShow = false;
            }
        }
        aRows[i].style.display = bShow ? '' : 'none';
    }
    return false;
}

// Enter in the page-size box refreshes the grid through its refresh button, when the box holds a number.
function UpdateGrid(e, pageSizeId, refreshButtonId) {
    var iKey = e.keyCode || e.which;
    if (iKey != 13) {
        return true;
    }
    if (parseInt(document.getElementById(pageSizeId).value, 10) > 0) {
        document.getElementById(refreshButtonId).click();
    }
    return false;
}

// The filter view posts only when one of its conditions (the boxes marked attributeID) holds a value;
// else it shows the message.
function CheckConditionsEmpty(message) {
    var aInputs = document.getElementsByTagName('input');
    for (var i = 0; i < aInputs.length; i++) {
        if (aInputs[i].getAttribute('attributeID') != null && aInputs[i].value.replace(/^\s+|\s+$/g, '') != '') {
            return true;
        }
    }
    alert(message);
    return false;
}
