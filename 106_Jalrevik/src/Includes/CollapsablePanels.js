// Client functions of the user manager's pages: check-box groups, radio rows, confirmations and the
// checks of the add forms. The texts shown come from the pages; a function answers false where the
// page must not post and true where it must.

// The check boxes of a group: those whose category (theirs or their wrapper's, as asp:CheckBox puts
// its attributes on a span) is the group, or whose id holds it.
function BoxesOf(pszGroup) {
    var aBoxes = [], oInputs = document.getElementsByTagName('input');
    for (var i = 0; i < oInputs.length; i++) {
        var oBox = oInputs[i];
        if (oBox.type == 'checkbox' && !oBox.disabled &&
            (AttributeOf(oBox, 'category') == pszGroup || oBox.id.indexOf(pszGroup) >= 0))
            aBoxes.push(oBox);
    }
    return aBoxes;
}

// An attribute of the box or of the span wrapping it.
function AttributeOf(poBox, pszName) {
    var szValue = poBox.getAttribute(pszName);
    if (szValue == null && poBox.parentNode && poBox.parentNode.tagName == 'SPAN')
        szValue = poBox.parentNode.getAttribute(pszName);
    return szValue;
}

function SetBoxes(paBoxes, pszMode) {
    for (var i = 0; i < paBoxes.length; i++)
        paBoxes[i].checked = pszMode == 'CHECKALL' ? true : pszMode == 'UNCHECKALL' ? false : !paBoxes[i].checked;
}

// The page's answer (True/False) of a validation page beside it.
function AnswerOf(pszUrl) {
    var oRequest = new XMLHttpRequest();
    oRequest.open('GET', pszUrl, false);
    oRequest.send(null);
    return oRequest.responseText.replace(/^\s+|\s+$/g, '').toLowerCase() == 'true';
}

function ChangeStatusCheckBox(pszMode, pszGroup) {
    SetBoxes(BoxesOf(pszGroup), pszMode);
    return false;
}

// Sets the group's boxes and its header boxes (category pszHeader) alike.
function ChangeStatusCheckBoxComplex(pszMode, pszGroup, pszHeader) {
    SetBoxes(BoxesOf(pszGroup), pszMode);
    if (pszHeader)
        SetBoxes(BoxesOf(pszHeader), pszMode);
    return false;
}

// A header box ticks or unticks the boxes of its organization or user.
function CheckUnCheckAll(poHeader, pszGroup) {
    var oInputs = document.getElementsByTagName('input');
    for (var i = 0; i < oInputs.length; i++)
        if (oInputs[i].type == 'checkbox' && !oInputs[i].disabled &&
            (oInputs[i].getAttribute('organizationId') == pszGroup || oInputs[i].getAttribute('userId') == pszGroup))
            oInputs[i].checked = poHeader.checked;
    return true;
}

function ChangeStatusCheckBoxSvcWnds(pszMode, pszCategory) {
    return ChangeStatusCheckBoxComplex(pszMode, pszCategory, 'OperationalUnit');
}

// A column's header box ticks or unticks the service windows of its organization and unit.
function CheckUnCheckAllSvcWnds(poHeader, pszOrgId, pszUoId) {
    var aBoxes = BoxesOf('Service');
    for (var i = 0; i < aBoxes.length; i++)
        if (aBoxes[i].getAttribute('orgId') == pszOrgId && aBoxes[i].getAttribute('uoId') == pszUoId)
            aBoxes[i].checked = poHeader.checked;
    return true;
}

// The control's own id in a grid row's client id (gridX_ctl02_optDefault_0: optDefault).
function ControlIdOf(pszClientId) {
    var szId = pszClientId.replace(/_\d+$/, '');
    return szId.substring(szId.lastIndexOf('_') + 1);
}

// One default in the grid (its rows' radios are not grouped): the others are cleared, and the row's
// box, when given, is ticked.
function ChangeStatusRadioButton(poOption, poBox) {
    var oInputs = document.getElementsByTagName('input');
    for (var i = 0; i < oInputs.length; i++)
        if (oInputs[i].type == 'radio' && oInputs[i] != poOption && ControlIdOf(oInputs[i].id) == ControlIdOf(poOption.id))
            oInputs[i].checked = false;
    poOption.checked = true;
    if (poBox)
        poBox.checked = true;
    return true;
}

// A language unticked is no longer the default.
function NothingCheck(poBox, poOption) {
    if (!poBox.checked)
        poOption.checked = false;
    return true;
}

// The user's languages: one of them must be the default.
function ValidGrid() {
    var oInputs = document.getElementsByTagName('input');
    for (var i = 0; i < oInputs.length; i++)
        if (oInputs[i].type == 'radio' && oInputs[i].checked)
            return true;
    alert('Select the default language.');
    return false;
}

// A row of the group must be the default: its radio checked.
function ValidateGrid(pszGroup, pszMessage) {
    var aBoxes = BoxesOf(pszGroup);
    for (var i = 0; i < aBoxes.length; i++) {
        var oRow = aBoxes[i].parentNode;
        while (oRow && oRow.tagName != 'TR')
            oRow = oRow.parentNode;
        var oRadios = oRow ? oRow.getElementsByTagName('input') : [];
        for (var j = 0; j < oRadios.length; j++)
            if (oRadios[j].type == 'radio' && oRadios[j].checked)
                return true;
    }
    alert(pszMessage);
    return false;
}

// Delete of a row (Users, Profiles, Organizations, OperationalUnits) or OK of a tab unassigning pairs
// (AssignedUos, AssignedOrgs, UoAssignedUsers): asks before the dependent rows go.
function validateDependence() {
    var a = arguments;
    if (a.length == 9)
        return confirm(a[5]);
    if (a.length == 5 && BoxesOf(a[0]).length == 0) {
        var szPage = location.pathname.substring(location.pathname.lastIndexOf('/') + 1).toLowerCase();
        var szParam = { 'profiles.aspx': 'ProfId', 'organizations.aspx': 'OrgId', 'operationalunits.aspx': 'UoId' }[szPage];
        if (AnswerOf('ValidateIsAssigned.aspx?' + szParam + '=' + encodeURIComponent(a[0])))
            return confirm("'" + a[0] + "' " + a[1] + '\n' + a[2] + ' ' + a[3]);
        return confirm(a[2] + ' ' + a[3]);
    }
    var aBoxes = BoxesOf(a[0]);
    for (var i = 0; i < aBoxes.length; i++) {
        var oBox = aBoxes[i];
        if (oBox.checked)
            continue;
        var szOrgId = AttributeOf(oBox, 'orgId'), szUoId = AttributeOf(oBox, 'uoId');
        var szPair = '?OrgId=' + encodeURIComponent(szOrgId) + '&UoId=' + encodeURIComponent(szUoId);
        if (a.length == 10) {
            szPair += '&ProfId=' + encodeURIComponent(a[8]);
            var szWhich = a[1] + ' ' + szUoId + ' ' + a[2] + ' ' + szOrgId;
            if (AnswerOf('ValidateOrgUoIsInDefaultProfile.aspx' + szPair)) {
                alert(a[3] + ' ' + a[8] + ' ' + a[9] + ' (' + szWhich + ')');
                return false;
            }
            if (AnswerOf('ValidateUsersAssigned.aspx' + szPair) && !confirm(szWhich + ' ' + a[4] + '\n' + a[5]))
                return false;
            if (AnswerOf('ValidateProcessAssigned.aspx' + szPair) && !confirm(szWhich + ' ' + a[6] + '\n' + a[7]))
                return false;
        }
        else if (a.length == 6) {
            var szUsrId = AttributeOf(oBox, 'usrId');
            if (AnswerOf('ValidateIsAssignedToProfile.aspx' + szPair + '&UsrId=' + encodeURIComponent(szUsrId))
                && !confirm(a[1] + ' ' + szUsrId + ' ' + a[4] + ' ' + a[2] + ' ' + szUoId + ' ' + a[3] + ' ' + szOrgId + '\n' + a[5]))
                return false;
        }
        else if (AnswerOf('../AssignedOrgs/ValidateUsersAssigned.aspx' + szPair) && !confirm(a[1] + ' ' + szUoId + ' ' + a[2] + ' ' + szOrgId + ' ' + a[3] + '\n' + a[4]))
            return false;
    }
    return true;
}

function ConfirmDelete(pszKind, pszId) {
    return confirm('Delete ' + pszKind + " '" + pszId + "'?");
}

function ConfirmDeleteLenguage(pszQuestion, pszConfirm, pszLastLanguage, pszLanguage, piCount) {
    if (piCount <= 1) {
        alert(pszLastLanguage);
        return false;
    }
    return confirm(pszQuestion + " '" + pszLanguage + "'?");
}

// The profile's users: none unticked may hold it as default profile.
function IsDefaultProfile(pszProfId, pszMessage) {
    var oInputs = document.getElementsByTagName('input');
    for (var i = 0; i < oInputs.length; i++) {
        var oBox = oInputs[i];
        if (oBox.type != 'checkbox' || oBox.checked || oBox.getAttribute('usrId') == null)
            continue;
        if (AnswerOf('ValidateUserIsInDefaultProfile.aspx?OrgId=' + encodeURIComponent(oBox.getAttribute('orgId')) + '&UoId=' + encodeURIComponent(oBox.getAttribute('uoId'))
            + '&ProfId=' + encodeURIComponent(pszProfId) + '&UsrId=' + encodeURIComponent(oBox.getAttribute('usrId')))) {
            alert(pszMessage + ': ' + oBox.getAttribute('usrId'));
            return false;
        }
    }
    return true;
}

// The users by vertical: refused when the stores changed since the page was read.
function validateDataBaseIsModificated() {
    if (AnswerOf('ValidateDataBaseIsCorrect.aspx')) {
        alert('The data changed since the page was read: open it again.');
        return false;
    }
    return true;
}

// With verticals, at least one must be ticked.
function ValidateMsvCreation(pbAnyVertical, pszMessage) {
    if (!pbAnyVertical || AnyChecked('chkSelVertical'))
        return true;
    alert(pszMessage);
    return false;
}

// The text box's id: refused empty or with other than letters and digits, as the server refuses it.
function ValidateId(pszTextBox, pszEmpty, pszInvalid) {
    var oText = document.getElementById(pszTextBox);
    var szId = oText.value.replace(/^\s+|\s+$/g, '');
    if (szId == '' || !/^[a-zA-Z0-9]+$/.test(szId)) {
        alert(szId == '' ? pszEmpty : pszInvalid);
        oText.focus();
        return false;
    }
    return true;
}

function AnyChecked(pszGroup) {
    var aBoxes = BoxesOf(pszGroup);
    for (var i = 0; i < aBoxes.length; i++)
        if (aBoxes[i].checked)
            return true;
    return false;
}

function ValidateEmptyUoId(pszTextBox, pszEmpty, pszInvalid) {
    return ValidateId(pszTextBox, pszEmpty, pszInvalid);
}

function ValidateNewOrganization(pszTextBox, pszEmpty, pszGroup, pszUnAssigned, pszInvalid) {
    if (!ValidateId(pszTextBox, pszEmpty, pszInvalid))
        return false;
    if (!AnyChecked(pszGroup)) {
        alert(pszUnAssigned);
        return false;
    }
    return true;
}

function ValidateNewProfile(pszTextBox, pszEmpty, pszGroup, pszUnAssigned, pszInvalid) {
    return ValidateNewOrganization(pszTextBox, pszEmpty, pszGroup, pszUnAssigned, pszInvalid);
}

// Each text box with its message when it is empty; false at the first empty one.
function ValidateFilled(paFields) {
    for (var i = 0; i < paFields.length; i += 2) {
        var oText = document.getElementById(paFields[i]);
        if (oText.value.replace(/^\s+|\s+$/g, '') == '') {
            alert(paFields[i + 1]);
            oText.focus();
            return false;
        }
    }
    return true;
}

function ValidateEmptyAddNewUsr(pszUsrId, pszPwd, pszConfirmPwd, pszFirstName, pszLastName, pszEMail, pszAltUserId, pszAltInvalidId, pszAltPassword,
    pszAltPasswordMatch, pszAltFirstName, pszAltLastName, pszAltEMail, pszAltAssignOrganizations, pbAnyVertical, pszAltTheLicense,
    pszAltTheUserTypeMain, pszAltTheUserTypeSecundary, pszAltAssignVerticals) {
    if (!ValidateId(pszUsrId, pszAltUserId, pszAltInvalidId) || !ValidateFilled([pszPwd, pszAltPassword]))
        return false;
    if (document.getElementById(pszPwd).value != document.getElementById(pszConfirmPwd).value) {
        alert(pszAltPasswordMatch);
        return false;
    }
    if (!ValidateFilled([pszFirstName, pszAltFirstName, pszLastName, pszAltLastName, pszEMail, pszAltEMail]))
        return false;
    if (!AnyChecked('chkSelOrg')) {
        alert(pszAltAssignOrganizations);
        return false;
    }
    return ValidateMsvCreation(pbAnyVertical, pszAltAssignVerticals);
}

function ValidateEmptyUsrDefinition(pszFirstName, pszLastName, pszEMail, pszAltFirstName, pszAltLastName, pszAltEMail) {
    return ValidateFilled([pszFirstName, pszAltFirstName, pszLastName, pszAltLastName, pszEMail, pszAltEMail]);
}

// Fits the parent's frame (the tab host's content area) to the page.
function calcHeight(pszFrame) {
    var oFrame = window.parent != window ? window.parent.document.getElementById(pszFrame) : null;
    if (oFrame)
        oFrame.style.height = (document.body.scrollHeight + 20) + 'px';
    return true;
}
