// Client of index.aspx: the projects list and their versions, through the page's methods (index.aspx.cs).

// Calls a page method (POST of its arguments as JSON, the result under "d"); an error's message is shown.
function llamarMetodo(metodo, argumentos, alTerminar) {
    var xhr = new XMLHttpRequest();
    xhr.open('POST', 'index.aspx/' + metodo);
    xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    xhr.onload = function () {
        var respuesta = JSON.parse(xhr.responseText || '{}');
        if (xhr.status == 200) {
            alTerminar(respuesta.d);
        } else {
            alert(respuesta.Message || xhr.statusText);
        }
    };
    xhr.send(JSON.stringify(argumentos));
}

// A date as JavaScriptSerializer writes it ("/Date(ms)/"), for a reader.
function formatearFecha(fecha) {
    return fecha ? new Date(parseInt(fecha.substr(6), 10)).toLocaleString() : '';
}

// A cell holding a text, or a button running the action.
function agregarCelda(fila, texto, accion) {
    var celda = fila.insertCell(-1);
    if (accion) {
        var boton = document.createElement('button');
        boton.type = 'button';
        boton.textContent = texto;
        boton.onclick = function () { accion(); return false; };
        celda.appendChild(boton);
    } else {
        celda.textContent = texto;
    }
    return celda;
}

// Fills tblProyectos with GetProyectos' projects: each opens EditProject.aspx, shows its versions, or is deleted.
function cargarProyectos() {
    llamarMetodo('GetProyectos', {}, function (d) {
        var tabla = document.getElementById('tblProyectos');
        var trxId = document.getElementById('txtTrxId').value;
        while (tabla.rows.length > 0) {
            tabla.deleteRow(0);
        }
        var encabezado = tabla.insertRow(-1);
        ['Proyecto', 'Estado', 'Responsable', 'Inicio', '', ''].forEach(function (texto) { agregarCelda(encabezado, texto); });
        JSON.parse(d).forEach(function (proyecto) {
            var fila = tabla.insertRow(-1);
            var enlace = document.createElement('a');
            enlace.href = 'EditProject.aspx?TrxId=' + encodeURIComponent(trxId) + '&PrjId=' + proyecto.IdProyecto;
            enlace.textContent = proyecto.Nombre;
            agregarCelda(fila, '').appendChild(enlace);
            agregarCelda(fila, proyecto.Estado);
            agregarCelda(fila, proyecto.Responsable);
            agregarCelda(fila, formatearFecha(proyecto.FechaInicio));
            agregarCelda(fila, 'Versiones', function () { mostrarVersiones(fila, proyecto.IdProyecto); });
            agregarCelda(fila, 'Eliminar', function () { eliminarProyecto(proyecto.IdProyecto); });
        });
    });
}

// Shows under the project's row its versions (GetVersiones), each with a new version made from it and its restore.
function mostrarVersiones(fila, idProyecto) {
    llamarMetodo('GetVersiones', { sidproyecto: String(idProyecto) }, function (d) {
        var tabla = document.getElementById('tblProyectos');
        var versiones = tabla.rows[fila.rowIndex + 1];
        if (!versiones || versiones.className != 'versiones') {
            versiones = tabla.insertRow(fila.rowIndex + 1);
            versiones.className = 'versiones';
            versiones.insertCell(-1).colSpan = 6;
        }
        var lista = document.createElement('table');
        var encabezado = lista.insertRow(-1);
        ['Versión', 'Nombre', 'Estado', 'Fecha', '', ''].forEach(function (texto) { agregarCelda(encabezado, texto); });
        JSON.parse(d).forEach(function (version) {
            var filaVersion = lista.insertRow(-1);
            agregarCelda(filaVersion, String(version.Version));
            agregarCelda(filaVersion, version.Nombre);
            agregarCelda(filaVersion, version.Estado);
            agregarCelda(filaVersion, formatearFecha(version.FechaBack));
            agregarCelda(filaVersion, 'Nueva versión', function () { crearNuevaVersion(version.H_IdProyecto); });
            agregarCelda(filaVersion, 'Restaurar', function () { restaurarVersion(fila, version.H_IdProyecto, idProyecto); });
        });
        if (lista.rows.length == 1) {
            agregarCelda(lista.insertRow(-1), 'El proyecto no tiene versiones');
        }
        versiones.cells[0].innerHTML = '';
        versiones.cells[0].appendChild(lista);
    });
}

// A new project made from the version (CrearNuevaVersion), under the TrxId's logged user: the list shows it, or the refusal's text.
function crearNuevaVersion(hIdProyecto) {
    llamarMetodo('CrearNuevaVersion', { sh_idproject: String(hIdProyecto), strxid: document.getElementById('txtTrxId').value }, function (d) {
        if (d == 'OK') {
            cargarProyectos();
        } else {
            alert(d);
        }
    });
    return false;
}

// Restores the version (RestaurarVersion checks the TrxId's profile, then backs the project up first): its versions again, or the refusal's text.
function restaurarVersion(fila, hIdProyecto, idProyecto) {
    llamarMetodo('RestaurarVersion', { sh_idproject: String(hIdProyecto), sidproyecto: String(idProyecto), strxid: document.getElementById('txtTrxId').value }, function (d) {
        if (d == 'OK') {
            mostrarVersiones(fila, idProyecto);
        } else {
            alert(d);
        }
    });
    return false;
}

// Deletes the project (EliminarProyecto checks the TrxId's profile): the list again, or the refusal's text.
function eliminarProyecto(idProyecto) {
    llamarMetodo('EliminarProyecto', { sidproject: String(idProyecto), strxid: document.getElementById('txtTrxId').value }, function (d) {
        if (d == 'OK') {
            cargarProyectos();
        } else {
            alert(d);
        }
    });
    return false;
}

// "Nuevo proyecto": EditProject.aspx without a project.
function nuevoProyecto() {
    location.href = 'EditProject.aspx?TrxId=' + encodeURIComponent(document.getElementById('txtTrxId').value);
    return false;
}

window.addEventListener('load', cargarProyectos);
