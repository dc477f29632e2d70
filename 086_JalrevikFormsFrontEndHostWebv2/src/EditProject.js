// Client of EditProject.aspx: each step of a project through the page's methods (EditProject.aspx.cs) and the
// Web API (Helpers/FileUploadController.cs); the values the code-behind renders are the project's state.

// Calls a page method (POST of its arguments as JSON, the result under "d"); an error's message goes to alFallar, else is shown.
function llamarMetodo(metodo, argumentos, alTerminar, alFallar) {
    var xhr = new XMLHttpRequest();
    xhr.open('POST', 'EditProject.aspx/' + metodo);
    xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    xhr.onload = function () {
        var respuesta = JSON.parse(xhr.responseText || '{}');
        if (xhr.status == 200) {
            alTerminar(respuesta.d);
        } else if (alFallar) {
            alFallar(respuesta.Message || xhr.statusText);
        } else {
            alert(respuesta.Message || xhr.statusText);
        }
    };
    xhr.send(JSON.stringify(argumentos));
}

// The value of a box of the page.
function valor(id) {
    return document.getElementById(id).value;
}

// The page again for the project (the code-behind renders the step it reached).
function abrirProyecto(idProyecto) {
    location.href = 'EditProject.aspx?TrxId=' + encodeURIComponent(valor('txtTrxId')) + '&PrjId=' + idProyecto;
}

// Saves what an API action answers as the file its Content-Disposition names; its text is shown when it fails.
function descargar(url, alTerminar) {
    var xhr = new XMLHttpRequest();
    xhr.open('GET', url);
    xhr.responseType = 'blob';
    xhr.onload = function () {
        if (xhr.status == 200 && xhr.response.size > 0) {
            var disposicion = xhr.getResponseHeader('Content-Disposition') || '';
            var nombre = /filename="?([^";]+)"?/.exec(disposicion);
            var enlace = document.createElement('a');
            enlace.href = URL.createObjectURL(xhr.response);
            enlace.download = nombre ? decodeURIComponent(nombre[1]) : '';
            document.body.appendChild(enlace);
            enlace.click();
            document.body.removeChild(enlace);
        } else if (xhr.status == 200) {
            alert('No hay archivo para descargar');
        } else {
            xhr.response.text().then(function (texto) { alert(texto || xhr.statusText); });
        }
        if (alTerminar) {
            alTerminar();
        }
    };
    xhr.send();
}

// btnCrearProyecto: the project of the given name, under the TrxId's logged user (CrearProyecto); the page opens it, or shows the refusal's text.
function crearProyecto() {
    if (valor('txtProyectoName') == '') {
        alert('Ingrese el nombre del proyecto');
        return false;
    }
    llamarMetodo('CrearProyecto', { name: valor('txtProyectoName'), strxid: valor('txtTrxId') }, function (d) {
        if (isNaN(d)) {
            alert(d);
        } else {
            abrirProyecto(d);
        }
    });
    return false;
}

// The chosen process file's name in its box.
function elegirProceso() {
    var archivo = document.getElementById('FileToUpload').files[0];
    document.getElementById('txtFileUploadName').value = archivo ? archivo.name : '';
    return false;
}

// btnCrearProceso: the process file attached to the project (api/FileUpload/AdjuntarProceso); the page opens it again.
function crearProceso() {
    var archivo = document.getElementById('FileToUpload').files[0];
    if (!archivo) {
        alert('Seleccione el archivo del proceso');
        return false;
    }
    var datos = new FormData();
    datos.append('FileToUpload', archivo);
    datos.append('FileName', archivo.name);
    datos.append('ProjectId', valor('txtProyectoId'));
    datos.append('ProcessId', valor('txtProcesoId'));
    var xhr = new XMLHttpRequest();
    xhr.open('POST', 'api/FileUpload/AdjuntarProceso');
    xhr.onload = function () {
        if (xhr.status == 200 && parseInt(xhr.responseText, 10) > 0) {
            abrirProyecto(valor('txtProyectoId'));
        } else {
            alert('No se pudo adjuntar el proceso');
        }
    };
    xhr.send(datos);
    return false;
}

// The process file as it was attached (api/FileUpload/DescargarProceso).
function descargarProceso() {
    descargar('api/FileUpload/DescargarProceso?idProceso=' + encodeURIComponent(valor('txtProcesoId')));
    return false;
}

// The database server's connection as the page methods take it.
function datosConexion(argumentos) {
    argumentos.sidproyecto = valor('txtProyectoId');
    argumentos.dbserver = valor('txtSQLServer');
    argumentos.dbuseintegrated = document.getElementById('txtSQLAutenticacion_integrada').checked ? '1' : '0';
    argumentos.dbuserid = valor('txtSQLUserId');
    argumentos.dbuserpassword = valor('txtSQLUserPassword') || valor('hdnSQLUserPassword');
    return argumentos;
}

// btnConectarBDServer: the server's databases (GetBasesDeDatos) in cboDataBases, to generate the back end from one.
function conectarBDServer() {
    llamarMetodo('GetBasesDeDatos', datosConexion({ dbname: '' }), function (d) {
        var combo = document.getElementById('cboDataBases');
        combo.options.length = 0;
        (JSON.parse(d).BasesDeDatos || []).forEach(function (nombre) {
            combo.options.add(new Option(nombre, nombre, false, nombre.toUpperCase() == valor('lblBDName').toUpperCase()));
        });
        combo.style.display = '';
        document.getElementById('btnGenerarBackEnd').style.display = '';
    });
    return false;
}

// btnGenerarBackEnd: the data source on the chosen database and its back end (CrearBaseDeDatos); the page opens it again
// with its tables.
function generarBackEnd() {
    if (valor('cboDataBases') == '') {
        alert('Seleccione la base de datos');
        return false;
    }
    var argumentos = datosConexion({ dbname: valor('cboDataBases'), sidproceso: valor('txtProcesoId'), proyectname: valor('txtProyectoName'),
        sorigendedatosid: valor('txtOrigenDeDatosId') });
    llamarMetodo('CrearBaseDeDatos', argumentos, function () {
        abrirProyecto(valor('txtProyectoId'));
    });
    return false;
}

// A JSON list of a box of the page (empty when the box is).
function listaDe(id) {
    var texto = valor(id);
    return texto ? JSON.parse(texto) : [];
}

// divDD: the chosen table's columns (txtAtributosDeTablas), each related to one of the process's attributes (txtAtributosDeJalrevik).
function mostrarDiccionario() {
    var atributos = listaDe('txtAtributosDeTablas');
    var atributosJalrevik = listaDe('txtAtributosDeJalrevik');
    var idTabla = parseInt(valor('cboTablas'), 10);
    var tabla = document.createElement('table');
    var encabezado = tabla.insertRow(-1);
    ['Columna', 'Tipo de dato', 'Clave primaria', 'Atributo del proceso'].forEach(function (texto) { encabezado.insertCell(-1).textContent = texto; });
    atributos.forEach(function (atributo, indice) {
        if (atributo.IdOrigenDeDatosTabla != idTabla) {
            return;
        }
        var fila = tabla.insertRow(-1);
        fila.insertCell(-1).textContent = atributo.Nombre;
        fila.insertCell(-1).textContent = atributo.TipoDeDato;
        fila.insertCell(-1).textContent = atributo.EsClavePrimaria == 1 ? 'Sí' : '';
        var combo = document.createElement('select');
        combo.options.add(new Option('', '0'));
        atributosJalrevik.forEach(function (jalrevik) {
            combo.options.add(new Option(jalrevik.Nombre, String(jalrevik.IdAtributo), false, jalrevik.IdAtributo == atributo.IdAtributoRelacionado));
        });
        combo.onchange = function () { return relacionarAtributo(indice, combo.value); };
        fila.insertCell(-1).appendChild(combo);
    });
    var div = document.getElementById('divDD');
    div.innerHTML = '';
    div.appendChild(tabla);
    return false;
}

// A column related to a process attribute (0: none), kept in txtAtributosDeTablas until saved.
function relacionarAtributo(indice, idAtributo) {
    var atributos = listaDe('txtAtributosDeTablas');
    atributos[indice].IdAtributoRelacionado = parseInt(idAtributo, 10);
    document.getElementById('txtAtributosDeTablas').value = JSON.stringify(atributos);
    document.getElementById('DatosCambiados').value = '1';
    return false;
}

// btnGuardarDD: the changed relations saved (UpdateBatchAtributo), the dictionary read again (ObtenerAtributos).
function guardarDD() {
    llamarMetodo('UpdateBatchAtributo', { datos: valor('txtAtributosDeTablas') || '[]' }, function () {
        llamarMetodo('ObtenerAtributos', { sidproceso: valor('txtProcesoId') }, function (d) {
            var atributos = JSON.parse(d);
            document.getElementById('txtAtributosDeTablas').value = atributos.DB ? JSON.stringify(atributos.DB) : '';
            document.getElementById('txtAtributosDeJalrevik').value = atributos.Jalrevik ? JSON.stringify(atributos.Jalrevik) : '';
            document.getElementById('DatosCambiados').value = '';
            mostrarDiccionario();
            alert('Diccionario de datos guardado');
        });
    });
    return false;
}

// divActividades: the process's activities (txtActividades), each with its form and its delete.
function mostrarActividades() {
    var tabla = document.createElement('table');
    var encabezado = tabla.insertRow(-1);
    ['Actividad', 'Formulario', ''].forEach(function (texto) { encabezado.insertCell(-1).textContent = texto; });
    listaDe('txtActividades').forEach(function (actividad) {
        var fila = tabla.insertRow(-1);
        fila.insertCell(-1).textContent = actividad.DescripcionActividadJalrevik;
        fila.insertCell(-1).textContent = actividad.IdFormulario || '';
        var boton = document.createElement('button');
        boton.type = 'button';
        boton.textContent = 'Eliminar';
        boton.onclick = function () { return eliminarActividad(actividad.IdActividad); };
        fila.insertCell(-1).appendChild(boton);
    });
    var div = document.getElementById('divActividades');
    div.innerHTML = '';
    div.appendChild(tabla);
    return false;
}

// The process's activities read again (GetActividades) into txtActividades and divActividades.
function cargarActividades() {
    llamarMetodo('GetActividades', { sidproceso: valor('txtProcesoId') }, function (d) {
        document.getElementById('txtActividades').value = d;
        mostrarActividades();
    });
}

// btnNuevaActividad: a new form of the project on an activity of its own (CrearFormulario).
function nuevaActividad() {
    llamarMetodo('CrearFormulario', { sidproject: valor('txtProyectoId') }, function (d) {
        if (d == '0') {
            alert('No se pudo crear el formulario');
        }
        cargarActividades();
    });
    return false;
}

// An activity and its form deleted (EliminarActividad).
function eliminarActividad(idActividad) {
    llamarMetodo('EliminarActividad', { sidActividad: String(idActividad) }, function () {
        cargarActividades();
    });
    return false;
}

// The size and date of a generated file (UltimoGenerado) for its box.
function describirArchivo(d) {
    var archivo = JSON.parse(d);
    return archivo.FileSize > 0 ? archivo.FileSizeText + ' - ' + new Date(parseInt(archivo.FileDate.substr(6), 10)).toLocaleString() : 'Sin generar';
}

// txtUltimaVersionGenerada: the last zip generated (ObtenerZipFile).
function obtenerZip() {
    llamarMetodo('ObtenerZipFile', { sidproject: valor('txtProyectoId'), proyectname: valor('txtProyectoName') }, function (d) {
        document.getElementById('txtUltimaVersionGenerada').value = describirArchivo(d);
    });
}

// The boxes of the last logs (ObtenerLogFile): 1 the form's, 2 the front end's, 3 the API's, 4 the PWA's.
function obtenerLog(archivo, idCaja) {
    llamarMetodo('ObtenerLogFile', { sidproject: valor('txtProyectoId'), archivo: archivo }, function (d) {
        document.getElementById(idCaja).value = describirArchivo(d);
    }, function (mensaje) {
        document.getElementById(idCaja).value = mensaje;
    });
}

// A last log (api/FileUpload/DescargarUltimoLog).
function descargarLog(archivo) {
    descargar('api/FileUpload/DescargarUltimoLog?sidproyecto=' + encodeURIComponent(valor('txtProyectoId')) + '&archivo=' + archivo);
    return false;
}

// The boxes of the last zip and logs.
function obtenerUltimosGenerados() {
    obtenerZip();
    obtenerLog(1, 'txtUltimologForm');
    obtenerLog(2, 'txtUltimologFrontEnd');
    obtenerLog(3, 'txtUltimologAPI');
    obtenerLog(4, 'txtUltimologPWA');
}

// btnGenerarApp: the application generated and downloaded (api/FileUpload/DescargarAplicacion); the last zip's and logs' boxes again.
function generarApp() {
    descargar('api/FileUpload/DescargarAplicacion?sidproyecto=' + encodeURIComponent(valor('txtProyectoId')) + '&proyectname=' + encodeURIComponent(valor('txtProyectoName')),
        obtenerUltimosGenerados);
    return false;
}

// The last zip generated (api/FileUpload/DescargarUltimoZip).
function descargarUltimoZip() {
    descargar('api/FileUpload/DescargarUltimoZip?sidproyecto=' + encodeURIComponent(valor('txtProyectoId')) + '&proyectname=' + encodeURIComponent(valor('txtProyectoName')));
    return false;
}

// btnBackup: a version of the project (RespaldarProyecto).
function respaldarProyecto() {
    llamarMetodo('RespaldarProyecto', { sidproject: valor('txtProyectoId') }, function () {
        alert('Respaldo del proyecto realizado');
    });
    return false;
}

// txtVolver: the projects list.
function volver() {
    location.href = 'index.aspx?TrxId=' + encodeURIComponent(valor('txtTrxId'));
    return false;
}

// A project's page shows its dictionary, activities, last zip and logs.
function inicializar() {
    if (valor('txtProyectoId') == '') {
        return;
    }
    mostrarDiccionario();
    mostrarActividades();
    obtenerUltimosGenerados();
}

window.addEventListener('load', inicializar);
