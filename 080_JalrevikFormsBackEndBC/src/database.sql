CREATE TABLE Formulario (FormularioId INTEGER NOT NULL, ActId INTEGER NOT NULL, Nombre TEXT, EvitaHacerActivityEnd INTEGER);
CREATE TABLE Seccion (FormularioId INTEGER NOT NULL, SeccionId TEXT NOT NULL, Nombre TEXT);
CREATE TABLE Fila (FilaId INTEGER PRIMARY KEY AUTOINCREMENT, FormularioId INTEGER NOT NULL, SeccionId TEXT NOT NULL);
CREATE TABLE Control (FilaId INTEGER NOT NULL, ControlId TEXT NOT NULL, Sec INTEGER, ControlTypeId TEXT, Nombre TEXT, InsideGrid INTEGER, Descripcion TEXT,
 SoloLectura INTEGER, Requerido INTEGER, MultiLinea INTEGER, MaxLength INTEGER, "OrigenDatos.Nombre" TEXT, "OrigenDatos.Campo" TEXT, "OrigenDatos.TipoDato" TEXT,
 TipoDeLista TEXT, "Lista.Ordenamiento" TEXT, "ListaDinamica.Tabla" TEXT, "ListaDinamica.CampoMostrar" TEXT, "ListaDinamica.CampoValor" TEXT,
 "ListaDinamica.ParentControlId" TEXT, "ListaDinamica.CampoFiltro" TEXT, TipoValidacion TEXT, "Validacion.Expresion" TEXT);
