// Marks a text box whose value is not a dd/mm/yyyy date (empty is allowed).
function validDate(input) {
    var v = input.value;
    var ok = v == '';
    var m = /^(\d{1,2})\/(\d{1,2})\/(\d{4})$/.exec(v);
    if (m) {
        var d = new Date(m[3], m[2] - 1, m[1]);
        ok = d.getFullYear() == m[3] && d.getMonth() == m[2] - 1 && d.getDate() == m[1];
    }
    input.style.backgroundColor = ok ? '' : '#FFE0E0';
    return ok;
}
