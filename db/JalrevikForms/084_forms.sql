-- Forms designer database (084 TDG, called by 080 BC -> 083 SingleService and 086): the projects,
-- their processes, activities, forms, attributes and data sources, the regular expressions a form's
-- validations offer, and the versions (H_) kept of each project. Database: DefaultConnectionString's
-- catalog (JalrevikForms). Columns as 081's XmlElement names; result sets name them so (quoted).

CREATE TABLE IF NOT EXISTS Proyecto (
  IdProyecto       serial PRIMARY KEY,
  Nombre           varchar(200) NOT NULL,
  FechaInicio      timestamp(3),
  FechaFinEstimada timestamp(3),
  FechaFin         timestamp(3),
  Responsable      varchar(100),
  Estado           varchar(50),
  EsApp            boolean NOT NULL DEFAULT false
);
CREATE TABLE IF NOT EXISTS Proceso (
  IdProceso     serial PRIMARY KEY,
  IdProyecto    integer,
  Nombre        varchar(200),
  Descripcion   text,
  Definicion    bytea,
  NombreArchivo varchar(260)
);
CREATE TABLE IF NOT EXISTS Formulario (
  IdFormulario serial PRIMARY KEY,
  Nombre       varchar(200),
  Titulo       varchar(200),
  Definicion   text,
  Finalizado   boolean NOT NULL DEFAULT false
);
CREATE TABLE IF NOT EXISTS Actividad (
  IdActividad                  serial PRIMARY KEY,
  IdProceso                    integer,
  IdFormulario                 integer,
  IdActividadJalrevik          integer,
  DescripcionActividadJalrevik varchar(200)
);
CREATE TABLE IF NOT EXISTS OrigenDeDatos (
  IdOrigenDeDatos       serial PRIMARY KEY,
  IdProyecto            integer,
  Servidor              varchar(200),
  UsaSeguridadIntegrada boolean,
  Usuario               varchar(100),
  Password              text,
  NombreBaseDeDatos     varchar(200),
  Observaciones         text
);
CREATE TABLE IF NOT EXISTS OrigenDeDatosTabla (
  IdOrigenDeDatosTabla serial PRIMARY KEY,
  IdOrigenDeDatos      integer,
  NombreTabla          varchar(200)
);
CREATE TABLE IF NOT EXISTS OrigenDeDatosVista (
  IdOrigenDeDatosVista serial PRIMARY KEY,
  IdOrigenDeDatos      integer,
  NombreVista          varchar(200)
);
CREATE TABLE IF NOT EXISTS Atributo (
  IdAtributo            serial PRIMARY KEY,
  IdProceso             integer,
  IdOrigenDeDatosTabla  integer,
  IdOrigenDeDatosVista  integer,
  IdAtributoRelacionado integer,
  Nombre                varchar(200),
  TipoAtributo          varchar(50),
  TipoDeDato            varchar(50),
  EsClavePrimaria       boolean,
  Identidad             boolean,
  PermiteNulo           boolean,
  DefaultValue          varchar(200)
);
CREATE TABLE IF NOT EXISTS ExpresionRegular (
  IdExpresionRegular serial PRIMARY KEY,
  Nombre             varchar(100) NOT NULL,
  Expresion          varchar(500) NOT NULL
);
-- A version of a project: its row and the rows of its processes, activities, forms, attributes and
-- data sources as they were (Copia: one JSON array a table).
CREATE TABLE IF NOT EXISTS H_Proyecto (
  H_IdProyecto serial PRIMARY KEY,
  IdProyecto   integer NOT NULL,
  Nombre       varchar(200),
  FechaBack    timestamp(3) NOT NULL,
  Estado       varchar(50),
  Version      integer NOT NULL,
  Copia        jsonb NOT NULL
);

INSERT INTO ExpresionRegular (Nombre, Expresion)
SELECT v.n, v.e FROM (VALUES
  ('Correo electrónico', '^[\w.+-]+@[\w-]+(\.[\w-]+)+$'),
  ('Número entero', '^-?\d+$'),
  ('Número decimal', '^-?\d+([.,]\d+)?$'),
  ('Solo letras', '^[A-Za-zÁÉÍÓÚáéíóúÑñ ]+$'),
  ('Teléfono', '^\+?[\d ()-]{6,20}$'),
  ('Código postal', '^\d{4,5}$')) v(n, e)
WHERE NOT EXISTS (SELECT 1 FROM ExpresionRegular x WHERE x.Nombre = v.n);

-- ---------------------------------------------------------------- Proyecto
-- [Proyecto_i] a project; RAISERROR 50000 (083 AddNewProyecto's fault) when the name is taken.
CREATE OR REPLACE FUNCTION proyecto_i(OUT idproyecto integer, nombre varchar DEFAULT NULL, fechainicio timestamp DEFAULT NULL,
  fechafinestimada timestamp DEFAULT NULL, fechafin timestamp DEFAULT NULL, responsable varchar DEFAULT NULL,
  estado varchar DEFAULT NULL, esapp varchar DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
  IF EXISTS (SELECT 1 FROM Proyecto p WHERE p.Nombre = proyecto_i.nombre) THEN
    RAISE EXCEPTION 'Ya existe un proyecto con el nombre %', proyecto_i.nombre;
  END IF;
  INSERT INTO Proyecto (Nombre, FechaInicio, FechaFinEstimada, FechaFin, Responsable, Estado, EsApp)
  VALUES (proyecto_i.nombre, proyecto_i.fechainicio, proyecto_i.fechafinestimada, proyecto_i.fechafin, proyecto_i.responsable,
          proyecto_i.estado, coalesce(proyecto_i.esapp::boolean, false))
  RETURNING Proyecto.IdProyecto INTO proyecto_i.idproyecto;
END $$;

CREATE OR REPLACE FUNCTION proyecto_u(idproyecto integer DEFAULT NULL, nombre varchar DEFAULT NULL, fechainicio timestamp DEFAULT NULL,
  fechafinestimada timestamp DEFAULT NULL, fechafin timestamp DEFAULT NULL, responsable varchar DEFAULT NULL,
  estado varchar DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE Proyecto SET Nombre = $2, FechaInicio = $3, FechaFinEstimada = $4, FechaFin = $5, Responsable = $6, Estado = $7
  WHERE Proyecto.IdProyecto = $1;
$$;

CREATE OR REPLACE FUNCTION proyecto_uestado(idproyecto integer DEFAULT NULL, estado varchar DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE Proyecto SET Estado = $2 WHERE Proyecto.IdProyecto = $1;
$$;

-- [Proyecto_g] the projects matching every value given (NULL: any).
CREATE OR REPLACE FUNCTION proyecto_g(idproyecto integer DEFAULT NULL, nombre varchar DEFAULT NULL, fechainicio timestamp DEFAULT NULL,
  fechafinestimada timestamp DEFAULT NULL, fechafin timestamp DEFAULT NULL, responsable varchar DEFAULT NULL,
  estado varchar DEFAULT NULL, esapp varchar DEFAULT NULL)
RETURNS TABLE("IdProyecto" integer, "Nombre" varchar, "FechaInicio" timestamp, "FechaFinEstimada" timestamp, "FechaFin" timestamp,
  "Responsable" varchar, "Estado" varchar, "EsApp" boolean) LANGUAGE sql AS $$
  SELECT p.IdProyecto, p.Nombre, p.FechaInicio::timestamp, p.FechaFinEstimada::timestamp, p.FechaFin::timestamp, p.Responsable, p.Estado, p.EsApp
  FROM Proyecto p
  WHERE ($1 IS NULL OR p.IdProyecto = $1) AND ($2 IS NULL OR p.Nombre = $2) AND ($3 IS NULL OR p.FechaInicio = $3)
    AND ($4 IS NULL OR p.FechaFinEstimada = $4) AND ($5 IS NULL OR p.FechaFin = $5) AND ($6 IS NULL OR p.Responsable = $6)
    AND ($7 IS NULL OR p.Estado = $7) AND ($8 IS NULL OR p.EsApp = $8::boolean)
  ORDER BY p.IdProyecto;
$$;

-- [z_EliminarProyecto] the project and everything under it (its versions stay).
CREATE OR REPLACE FUNCTION z_eliminarproyecto(idproyecto integer DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
  PERFORM forms_borrar_contenido(z_eliminarproyecto.idproyecto);
  DELETE FROM Proyecto p WHERE p.IdProyecto = z_eliminarproyecto.idproyecto;
END $$;

-- The rows under a project: processes, their activities, forms and attributes, data sources with
-- their tables and views and the attributes of those.
CREATE OR REPLACE FUNCTION forms_borrar_contenido(pidproyecto integer) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
  DELETE FROM Atributo a WHERE a.IdProceso IN (SELECT IdProceso FROM Proceso WHERE IdProyecto = pidproyecto)
    OR a.IdOrigenDeDatosTabla IN (SELECT t.IdOrigenDeDatosTabla FROM OrigenDeDatosTabla t JOIN OrigenDeDatos o USING (IdOrigenDeDatos) WHERE o.IdProyecto = pidproyecto)
    OR a.IdOrigenDeDatosVista IN (SELECT v.IdOrigenDeDatosVista FROM OrigenDeDatosVista v JOIN OrigenDeDatos o USING (IdOrigenDeDatos) WHERE o.IdProyecto = pidproyecto);
  DELETE FROM Formulario f WHERE f.IdFormulario IN
    (SELECT a.IdFormulario FROM Actividad a JOIN Proceso p USING (IdProceso) WHERE p.IdProyecto = pidproyecto);
  DELETE FROM Actividad a WHERE a.IdProceso IN (SELECT IdProceso FROM Proceso WHERE IdProyecto = pidproyecto);
  DELETE FROM Proceso p WHERE p.IdProyecto = pidproyecto;
  DELETE FROM OrigenDeDatosTabla t WHERE t.IdOrigenDeDatos IN (SELECT IdOrigenDeDatos FROM OrigenDeDatos WHERE IdProyecto = pidproyecto);
  DELETE FROM OrigenDeDatosVista v WHERE v.IdOrigenDeDatos IN (SELECT IdOrigenDeDatos FROM OrigenDeDatos WHERE IdProyecto = pidproyecto);
  DELETE FROM OrigenDeDatos o WHERE o.IdProyecto = pidproyecto;
END $$;

-- ---------------------------------------------------------------- Proceso
CREATE OR REPLACE FUNCTION proceso_i(OUT idproceso integer, idproyecto integer DEFAULT NULL, nombre varchar DEFAULT NULL,
  descripcion text DEFAULT NULL, definicion bytea DEFAULT NULL, nombrearchivo varchar DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO Proceso (IdProyecto, Nombre, Descripcion, Definicion, NombreArchivo) VALUES ($1, $2, $3, $4, $5) RETURNING IdProceso;
$$;
CREATE OR REPLACE FUNCTION proceso_u(idproceso integer DEFAULT NULL, idproyecto integer DEFAULT NULL, nombre varchar DEFAULT NULL,
  descripcion text DEFAULT NULL, definicion bytea DEFAULT NULL, nombrearchivo varchar DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE Proceso SET IdProyecto = $2, Nombre = $3, Descripcion = $4, Definicion = $5, NombreArchivo = $6 WHERE Proceso.IdProceso = $1;
$$;
CREATE OR REPLACE FUNCTION proceso_g(idproceso integer DEFAULT NULL, idproyecto integer DEFAULT NULL, nombre varchar DEFAULT NULL,
  descripcion text DEFAULT NULL, nombrearchivo varchar DEFAULT NULL)
RETURNS TABLE("IdProceso" integer, "IdProyecto" integer, "Nombre" varchar, "Descripcion" text, "Definicion" bytea, "NombreArchivo" varchar)
LANGUAGE sql AS $$
  SELECT p.IdProceso, p.IdProyecto, p.Nombre, p.Descripcion, p.Definicion, p.NombreArchivo FROM Proceso p
  WHERE ($1 IS NULL OR p.IdProceso = $1) AND ($2 IS NULL OR p.IdProyecto = $2) AND ($3 IS NULL OR p.Nombre = $3)
    AND ($4 IS NULL OR p.Descripcion = $4) AND ($5 IS NULL OR p.NombreArchivo = $5)
  ORDER BY p.IdProceso;
$$;

-- ---------------------------------------------------------------- Actividad
CREATE OR REPLACE FUNCTION actividad_i(OUT idactividad integer, idproceso integer DEFAULT NULL, idformulario integer DEFAULT NULL,
  idactividadjalrevik integer DEFAULT NULL, descripcionactividadjalrevik varchar DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO Actividad (IdProceso, IdFormulario, IdActividadJalrevik, DescripcionActividadJalrevik) VALUES ($1, $2, $3, $4) RETURNING IdActividad;
$$;
CREATE OR REPLACE FUNCTION actividad_u(idactividad integer DEFAULT NULL, idproceso integer DEFAULT NULL, idformulario integer DEFAULT NULL,
  idactividadjalrevik integer DEFAULT NULL, descripcionactividadjalrevik varchar DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE Actividad SET IdProceso = coalesce($2, IdProceso), IdFormulario = coalesce($3, IdFormulario),
    IdActividadJalrevik = coalesce($4, IdActividadJalrevik), DescripcionActividadJalrevik = coalesce($5, DescripcionActividadJalrevik)
  WHERE Actividad.IdActividad = $1;
$$;
-- [Actividad_d] the activity and the form it holds.
CREATE OR REPLACE FUNCTION actividad_d(idactividad integer DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE f integer;
BEGIN
  DELETE FROM Actividad a WHERE a.IdActividad = actividad_d.idactividad RETURNING a.IdFormulario INTO f;
  DELETE FROM Formulario x WHERE x.IdFormulario = f;
END $$;
-- [Actividad_g] with Estado: the activity's form is finished.
CREATE OR REPLACE FUNCTION actividad_g(idactividad integer DEFAULT NULL, idproceso integer DEFAULT NULL, idformulario integer DEFAULT NULL,
  idactividadjalrevik integer DEFAULT NULL, descripcionactividadjalrevik varchar DEFAULT NULL)
RETURNS TABLE("IdActividad" integer, "IdProceso" integer, "IdFormulario" integer, "IdActividadJalrevik" integer,
  "DescripcionActividadJalrevik" varchar, "Estado" boolean) LANGUAGE sql AS $$
  SELECT a.IdActividad, a.IdProceso, a.IdFormulario, a.IdActividadJalrevik, a.DescripcionActividadJalrevik, coalesce(f.Finalizado, false)
  FROM Actividad a LEFT JOIN Formulario f ON f.IdFormulario = a.IdFormulario
  WHERE ($1 IS NULL OR a.IdActividad = $1) AND ($2 IS NULL OR a.IdProceso = $2) AND ($3 IS NULL OR a.IdFormulario = $3)
    AND ($4 IS NULL OR a.IdActividadJalrevik = $4) AND ($5 IS NULL OR a.DescripcionActividadJalrevik = $5)
  ORDER BY a.IdActividad;
$$;

-- ---------------------------------------------------------------- Formulario
CREATE OR REPLACE FUNCTION formulario_i(OUT idformulario integer, nombre varchar DEFAULT NULL, titulo varchar DEFAULT NULL,
  definicion text DEFAULT NULL, finalizado boolean DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO Formulario (Nombre, Titulo, Definicion, Finalizado) VALUES ($1, $2, $3, coalesce($4, false)) RETURNING IdFormulario;
$$;
CREATE OR REPLACE FUNCTION formulario_u(idformulario integer DEFAULT NULL, nombre varchar DEFAULT NULL, titulo varchar DEFAULT NULL,
  definicion text DEFAULT NULL, finalizado boolean DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE Formulario SET Nombre = $2, Titulo = $3, Definicion = $4, Finalizado = coalesce($5, false) WHERE Formulario.IdFormulario = $1;
$$;
CREATE OR REPLACE FUNCTION formulario_g(idformulario integer DEFAULT NULL)
RETURNS TABLE("IdFormulario" integer, "Nombre" varchar, "Titulo" varchar, "Definicion" text, "Finalizado" boolean) LANGUAGE sql AS $$
  SELECT f.IdFormulario, f.Nombre, f.Titulo, f.Definicion, f.Finalizado FROM Formulario f WHERE $1 IS NULL OR f.IdFormulario = $1;
$$;
-- [Formulario_g_ByIdProceso] the forms of the process's activities (finished or not, as asked).
CREATE OR REPLACE FUNCTION formulario_g_byidproceso(idproceso integer DEFAULT NULL, finalizado boolean DEFAULT NULL)
RETURNS TABLE("IdFormulario" integer, "Nombre" varchar, "Titulo" varchar, "Definicion" text, "Finalizado" boolean) LANGUAGE sql AS $$
  SELECT f.IdFormulario, f.Nombre, f.Titulo, f.Definicion, f.Finalizado
  FROM Actividad a JOIN Formulario f ON f.IdFormulario = a.IdFormulario
  WHERE a.IdProceso = $1 AND ($2 IS NULL OR f.Finalizado = $2) ORDER BY f.IdFormulario;
$$;
-- [Formulario_g_ByIdProyecto] every activity of the project's processes with its form (deploy, 080).
CREATE OR REPLACE FUNCTION formulario_g_byidproyecto(idproyecto integer DEFAULT NULL)
RETURNS TABLE("Actividad" varchar, "Formulario" varchar, "IdFormulario" integer) LANGUAGE sql AS $$
  SELECT a.DescripcionActividadJalrevik, f.Nombre, f.IdFormulario
  FROM Proceso p JOIN Actividad a ON a.IdProceso = p.IdProceso LEFT JOIN Formulario f ON f.IdFormulario = a.IdFormulario
  WHERE p.IdProyecto = $1 ORDER BY a.IdActividad;
$$;
-- [Formulario_g_ByIdProceso_ConErrores] the fields a form of the process binds (IdAtributoCampo with
-- its AtributoCampo name in the definition) whose attribute no longer exists.
CREATE OR REPLACE FUNCTION formulario_g_byidproceso_conerrores(idproceso integer DEFAULT NULL)
RETURNS TABLE("IdAtributo" integer, "IdFormulario" integer, "Nombre" varchar) LANGUAGE sql AS $$
  SELECT DISTINCT m[1]::integer, f.IdFormulario, m[2]::varchar
  FROM Actividad a JOIN Formulario f ON f.IdFormulario = a.IdFormulario,
       regexp_matches(coalesce(f.Definicion, ''), '<IdAtributoCampo>(\d+)</IdAtributoCampo>\s*<AtributoCampo>([^<]*)</AtributoCampo>', 'g') m
  WHERE a.IdProceso = $1 AND m[1]::integer <> 0 AND NOT EXISTS (SELECT 1 FROM Atributo t WHERE t.IdAtributo = m[1]::integer);
$$;

-- ---------------------------------------------------------------- Atributo
CREATE OR REPLACE FUNCTION atributo_i(OUT idatributo integer, idproceso integer DEFAULT NULL, idorigendedatostabla integer DEFAULT NULL,
  idorigendedatosvista integer DEFAULT NULL, idatributorelacionado integer DEFAULT NULL, nombre varchar DEFAULT NULL,
  tipoatributo varchar DEFAULT NULL, tipodedato varchar DEFAULT NULL, esclaveprimaria boolean DEFAULT NULL,
  identidad boolean DEFAULT NULL, permitenulo boolean DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO Atributo (IdProceso, IdOrigenDeDatosTabla, IdOrigenDeDatosVista, IdAtributoRelacionado, Nombre, TipoAtributo, TipoDeDato,
    EsClavePrimaria, Identidad, PermiteNulo) VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10) RETURNING IdAtributo;
$$;
CREATE OR REPLACE FUNCTION atributo_u(idatributo integer DEFAULT NULL, idproceso integer DEFAULT NULL, idorigendedatostabla integer DEFAULT NULL,
  idatributorelacionado integer DEFAULT NULL, nombre varchar DEFAULT NULL, tipoatributo varchar DEFAULT NULL, tipodedato varchar DEFAULT NULL,
  esclaveprimaria boolean DEFAULT NULL, identidad boolean DEFAULT NULL, permitenulo boolean DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE Atributo SET IdProceso = $2, IdOrigenDeDatosTabla = $3, IdAtributoRelacionado = $4, Nombre = $5, TipoAtributo = $6,
    TipoDeDato = $7, EsClavePrimaria = $8, Identidad = $9, PermiteNulo = $10
  WHERE Atributo.IdAtributo = $1;
$$;
CREATE OR REPLACE FUNCTION atributo_d(idatributo integer DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  DELETE FROM Atributo WHERE Atributo.IdAtributo = $1;
$$;
CREATE OR REPLACE FUNCTION atributo_d_byidorigendedatostabla(idorigendedatostabla integer DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  DELETE FROM Atributo WHERE Atributo.IdOrigenDeDatosTabla = $1;
$$;
CREATE OR REPLACE FUNCTION atributo_g(idatributo integer DEFAULT NULL, idproceso integer DEFAULT NULL, idorigendedatostabla integer DEFAULT NULL,
  idorigendedatosvista integer DEFAULT NULL, idatributorelacionado integer DEFAULT NULL, nombre varchar DEFAULT NULL,
  tipoatributo varchar DEFAULT NULL, tipodedato varchar DEFAULT NULL, esclaveprimaria boolean DEFAULT NULL,
  identidad boolean DEFAULT NULL, permitenulo boolean DEFAULT NULL)
RETURNS TABLE("IdAtributo" integer, "IdProceso" integer, "IdOrigenDeDatosTabla" integer, "IdOrigenDeDatosVista" integer,
  "IdAtributoRelacionado" integer, "Nombre" varchar, "TipoAtributo" varchar, "TipoDeDato" varchar, "EsClavePrimaria" boolean,
  "Identidad" boolean, "PermiteNulo" boolean, "DefaultValue" varchar) LANGUAGE sql AS $$
  SELECT a.IdAtributo, a.IdProceso, a.IdOrigenDeDatosTabla, a.IdOrigenDeDatosVista, a.IdAtributoRelacionado, a.Nombre, a.TipoAtributo,
    a.TipoDeDato, a.EsClavePrimaria, a.Identidad, a.PermiteNulo, a.DefaultValue
  FROM Atributo a
  WHERE ($1 IS NULL OR a.IdAtributo = $1) AND ($2 IS NULL OR a.IdProceso = $2) AND ($3 IS NULL OR a.IdOrigenDeDatosTabla = $3)
    AND ($4 IS NULL OR a.IdOrigenDeDatosVista = $4) AND ($5 IS NULL OR a.IdAtributoRelacionado = $5) AND ($6 IS NULL OR a.Nombre = $6)
    AND ($7 IS NULL OR a.TipoAtributo = $7) AND ($8 IS NULL OR a.TipoDeDato = $8) AND ($9 IS NULL OR a.EsClavePrimaria = $9)
    AND ($10 IS NULL OR a.Identidad = $10) AND ($11 IS NULL OR a.PermiteNulo = $11)
  ORDER BY a.IdAtributo;
$$;

-- ---------------------------------------------------------------- Origen de datos
CREATE OR REPLACE FUNCTION origendedatos_i(OUT idorigendedatos integer, idproyecto integer DEFAULT NULL, servidor varchar DEFAULT NULL,
  usaseguridadintegrada boolean DEFAULT NULL, usuario varchar DEFAULT NULL, password text DEFAULT NULL,
  nombrebasededatos varchar DEFAULT NULL, observaciones text DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO OrigenDeDatos (IdProyecto, Servidor, UsaSeguridadIntegrada, Usuario, Password, NombreBaseDeDatos, Observaciones)
  VALUES ($1, $2, $3, $4, $5, $6, $7) RETURNING IdOrigenDeDatos;
$$;
CREATE OR REPLACE FUNCTION origendedatos_u(idorigendedatos integer DEFAULT NULL, idproyecto integer DEFAULT NULL, servidor varchar DEFAULT NULL,
  usaseguridadintegrada boolean DEFAULT NULL, usuario varchar DEFAULT NULL, password text DEFAULT NULL,
  nombrebasededatos varchar DEFAULT NULL, observaciones text DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE OrigenDeDatos SET IdProyecto = $2, Servidor = $3, UsaSeguridadIntegrada = $4, Usuario = $5, Password = $6,
    NombreBaseDeDatos = $7, Observaciones = $8
  WHERE OrigenDeDatos.IdOrigenDeDatos = $1;
$$;
CREATE OR REPLACE FUNCTION origendedatos_g(idorigendedatos integer DEFAULT NULL, idproyecto integer DEFAULT NULL, servidor varchar DEFAULT NULL,
  usaseguridadintegrada boolean DEFAULT NULL, usuario varchar DEFAULT NULL, password text DEFAULT NULL,
  nombrebasededatos varchar DEFAULT NULL, observaciones text DEFAULT NULL)
RETURNS TABLE("IdOrigenDeDatos" integer, "IdProyecto" integer, "Servidor" varchar, "UsaSeguridadIntegrada" boolean, "Usuario" varchar,
  "Password" text, "NombreBaseDeDatos" varchar, "Observaciones" text) LANGUAGE sql AS $$
  SELECT o.IdOrigenDeDatos, o.IdProyecto, o.Servidor, o.UsaSeguridadIntegrada, o.Usuario, o.Password, o.NombreBaseDeDatos, o.Observaciones
  FROM OrigenDeDatos o
  WHERE ($1 IS NULL OR o.IdOrigenDeDatos = $1) AND ($2 IS NULL OR o.IdProyecto = $2) AND ($3 IS NULL OR o.Servidor = $3)
    AND ($4 IS NULL OR o.UsaSeguridadIntegrada = $4) AND ($5 IS NULL OR o.Usuario = $5) AND ($6 IS NULL OR o.Password = $6)
    AND ($7 IS NULL OR o.NombreBaseDeDatos = $7) AND ($8 IS NULL OR o.Observaciones = $8)
  ORDER BY o.IdOrigenDeDatos;
$$;
CREATE OR REPLACE FUNCTION origendedatostabla_i(OUT idorigendedatostabla integer, idorigendedatos integer DEFAULT NULL,
  nombretabla varchar DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO OrigenDeDatosTabla (IdOrigenDeDatos, NombreTabla) VALUES ($1, $2) RETURNING IdOrigenDeDatosTabla;
$$;
CREATE OR REPLACE FUNCTION origendedatostabla_d(idorigendedatostabla integer DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  DELETE FROM OrigenDeDatosTabla WHERE OrigenDeDatosTabla.IdOrigenDeDatosTabla = $1;
$$;
CREATE OR REPLACE FUNCTION origendedatostabla_g(idorigendedatostabla integer DEFAULT NULL, idorigendedatos integer DEFAULT NULL,
  nombretabla varchar DEFAULT NULL)
RETURNS TABLE("IdOrigenDeDatosTabla" integer, "IdOrigenDeDatos" integer, "NombreTabla" varchar) LANGUAGE sql AS $$
  SELECT t.IdOrigenDeDatosTabla, t.IdOrigenDeDatos, t.NombreTabla FROM OrigenDeDatosTabla t
  WHERE ($1 IS NULL OR t.IdOrigenDeDatosTabla = $1) AND ($2 IS NULL OR t.IdOrigenDeDatos = $2) AND ($3 IS NULL OR t.NombreTabla = $3)
  ORDER BY t.IdOrigenDeDatosTabla;
$$;
CREATE OR REPLACE FUNCTION origendedatosvista_i(OUT idorigendedatosvista integer, idorigendedatos integer DEFAULT NULL,
  nombrevista varchar DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO OrigenDeDatosVista (IdOrigenDeDatos, NombreVista) VALUES ($1, $2) RETURNING IdOrigenDeDatosVista;
$$;
CREATE OR REPLACE FUNCTION origendedatosvista_g(idorigendedatosvista integer DEFAULT NULL, idorigendedatos integer DEFAULT NULL,
  nombrevista varchar DEFAULT NULL)
RETURNS TABLE("IdOrigenDeDatosVista" integer, "IdOrigenDeDatos" integer, "NombreVista" varchar) LANGUAGE sql AS $$
  SELECT v.IdOrigenDeDatosVista, v.IdOrigenDeDatos, v.NombreVista FROM OrigenDeDatosVista v
  WHERE ($1 IS NULL OR v.IdOrigenDeDatosVista = $1) AND ($2 IS NULL OR v.IdOrigenDeDatos = $2) AND ($3 IS NULL OR v.NombreVista = $3)
  ORDER BY v.IdOrigenDeDatosVista;
$$;

-- ---------------------------------------------------------------- ExpresionRegular
CREATE OR REPLACE FUNCTION expresionregular_s()
RETURNS TABLE("IdExpresionRegular" integer, "Nombre" varchar, "Expresion" varchar) LANGUAGE sql AS $$
  SELECT e.IdExpresionRegular, e.Nombre, e.Expresion FROM ExpresionRegular e ORDER BY e.IdExpresionRegular;
$$;

-- ---------------------------------------------------------------- Versiones (H_)
-- [H_GenerarBackUp] a new version of the project: its rows as they are now.
CREATE OR REPLACE FUNCTION h_generarbackup(idproyecto integer DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE pid integer := h_generarbackup.idproyecto;
BEGIN
  INSERT INTO H_Proyecto (IdProyecto, Nombre, FechaBack, Estado, Version, Copia)
  SELECT p.IdProyecto, p.Nombre, localtimestamp,  p.Estado,
    coalesce((SELECT max(h.Version) FROM H_Proyecto h WHERE h.IdProyecto = pid), 0) + 1,
    jsonb_build_object(
      'proyecto', to_jsonb(p),
      'proceso', (SELECT coalesce(jsonb_agg(x), '[]') FROM Proceso x WHERE x.IdProyecto = pid),
      'actividad', (SELECT coalesce(jsonb_agg(x), '[]') FROM Actividad x WHERE x.IdProceso IN (SELECT IdProceso FROM Proceso WHERE IdProyecto = pid)),
      'formulario', (SELECT coalesce(jsonb_agg(x), '[]') FROM Formulario x WHERE x.IdFormulario IN
          (SELECT a.IdFormulario FROM Actividad a JOIN Proceso r USING (IdProceso) WHERE r.IdProyecto = pid)),
      'origendedatos', (SELECT coalesce(jsonb_agg(x), '[]') FROM OrigenDeDatos x WHERE x.IdProyecto = pid),
      'origendedatostabla', (SELECT coalesce(jsonb_agg(x), '[]') FROM OrigenDeDatosTabla x WHERE x.IdOrigenDeDatos IN
          (SELECT IdOrigenDeDatos FROM OrigenDeDatos WHERE IdProyecto = pid)),
      'origendedatosvista', (SELECT coalesce(jsonb_agg(x), '[]') FROM OrigenDeDatosVista x WHERE x.IdOrigenDeDatos IN
          (SELECT IdOrigenDeDatos FROM OrigenDeDatos WHERE IdProyecto = pid)),
      'atributo', (SELECT coalesce(jsonb_agg(x), '[]') FROM Atributo x WHERE x.IdProceso IN (SELECT IdProceso FROM Proceso WHERE IdProyecto = pid)
          OR x.IdOrigenDeDatosTabla IN (SELECT t.IdOrigenDeDatosTabla FROM OrigenDeDatosTabla t JOIN OrigenDeDatos o USING (IdOrigenDeDatos) WHERE o.IdProyecto = pid)
          OR x.IdOrigenDeDatosVista IN (SELECT v.IdOrigenDeDatosVista FROM OrigenDeDatosVista v JOIN OrigenDeDatos o USING (IdOrigenDeDatos) WHERE o.IdProyecto = pid)))
  FROM Proyecto p WHERE p.IdProyecto = pid;
END $$;

-- [H_GetVersiones] the project's versions.
CREATE OR REPLACE FUNCTION h_getversiones(idproyecto integer DEFAULT NULL)
RETURNS TABLE("H_IdProyecto" integer, "IdProyecto" integer, "Nombre" varchar, "FechaBack" timestamp, "Estado" varchar, "Version" integer)
LANGUAGE sql AS $$
  SELECT h.H_IdProyecto, h.IdProyecto, h.Nombre, h.FechaBack::timestamp, h.Estado, h.Version FROM H_Proyecto h
  WHERE h.IdProyecto = $1 ORDER BY h.Version;
$$;

-- [H_RestaurarBackUp] the project as the version kept it (same ids).
CREATE OR REPLACE FUNCTION h_restaurarbackup(h_idproyecto integer DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE c jsonb; pid integer;
BEGIN
  SELECT h.Copia, h.IdProyecto INTO c, pid FROM H_Proyecto h WHERE h.H_IdProyecto = h_restaurarbackup.h_idproyecto;
  IF c IS NULL THEN RETURN; END IF;
  PERFORM forms_borrar_contenido(pid);
  UPDATE Proyecto p SET (Nombre, FechaInicio, FechaFinEstimada, FechaFin, Responsable, Estado, EsApp) =
    (SELECT r.Nombre, r.FechaInicio, r.FechaFinEstimada, r.FechaFin, r.Responsable, r.Estado, r.EsApp
     FROM jsonb_populate_record(NULL::Proyecto, c->'proyecto') r)
  WHERE p.IdProyecto = pid;
  INSERT INTO Proceso SELECT * FROM jsonb_populate_recordset(NULL::Proceso, c->'proceso');
  INSERT INTO Formulario SELECT * FROM jsonb_populate_recordset(NULL::Formulario, c->'formulario');
  INSERT INTO Actividad SELECT * FROM jsonb_populate_recordset(NULL::Actividad, c->'actividad');
  INSERT INTO OrigenDeDatos SELECT * FROM jsonb_populate_recordset(NULL::OrigenDeDatos, c->'origendedatos');
  INSERT INTO OrigenDeDatosTabla SELECT * FROM jsonb_populate_recordset(NULL::OrigenDeDatosTabla, c->'origendedatostabla');
  INSERT INTO OrigenDeDatosVista SELECT * FROM jsonb_populate_recordset(NULL::OrigenDeDatosVista, c->'origendedatosvista');
  INSERT INTO Atributo SELECT * FROM jsonb_populate_recordset(NULL::Atributo, c->'atributo');
END $$;

-- [H_ClonarBackUp] a new project made from a version, under the given person (new ids throughout).
CREATE OR REPLACE FUNCTION h_clonarbackup(h_idproyecto integer DEFAULT NULL, responsable varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE c jsonb; n integer; m jsonb := '{}'; r record; nid integer;
BEGIN
  SELECT h.Copia INTO c FROM H_Proyecto h WHERE h.H_IdProyecto = h_clonarbackup.h_idproyecto;
  IF c IS NULL THEN RETURN; END IF;
  INSERT INTO Proyecto (Nombre, FechaInicio, FechaFinEstimada, FechaFin, Responsable, Estado, EsApp)
  SELECT r2.Nombre || ' (' || (SELECT count(*) + 1 FROM Proyecto WHERE Nombre LIKE r2.Nombre || ' (%') || ')', localtimestamp,
    r2.FechaFinEstimada, NULL, h_clonarbackup.responsable, r2.Estado, r2.EsApp
  FROM jsonb_populate_record(NULL::Proyecto, c->'proyecto') r2 RETURNING IdProyecto INTO n;
  FOR r IN SELECT * FROM jsonb_populate_recordset(NULL::Proceso, c->'proceso') LOOP
    INSERT INTO Proceso (IdProyecto, Nombre, Descripcion, Definicion, NombreArchivo) VALUES (n, r.Nombre, r.Descripcion, r.Definicion, r.NombreArchivo)
    RETURNING IdProceso INTO nid;
    m := m || jsonb_build_object('p' || r.IdProceso, nid);
  END LOOP;
  FOR r IN SELECT * FROM jsonb_populate_recordset(NULL::Formulario, c->'formulario') LOOP
    INSERT INTO Formulario (Nombre, Titulo, Definicion, Finalizado) VALUES (r.Nombre, r.Titulo, r.Definicion, r.Finalizado)
    RETURNING IdFormulario INTO nid;
    m := m || jsonb_build_object('f' || r.IdFormulario, nid);
  END LOOP;
  INSERT INTO Actividad (IdProceso, IdFormulario, IdActividadJalrevik, DescripcionActividadJalrevik)
  SELECT (m->>('p' || a.IdProceso))::integer, (m->>('f' || a.IdFormulario))::integer, a.IdActividadJalrevik, a.DescripcionActividadJalrevik
  FROM jsonb_populate_recordset(NULL::Actividad, c->'actividad') a;
  FOR r IN SELECT * FROM jsonb_populate_recordset(NULL::OrigenDeDatos, c->'origendedatos') LOOP
    INSERT INTO OrigenDeDatos (IdProyecto, Servidor, UsaSeguridadIntegrada, Usuario, Password, NombreBaseDeDatos, Observaciones)
    VALUES (n, r.Servidor, r.UsaSeguridadIntegrada, r.Usuario, r.Password, r.NombreBaseDeDatos, r.Observaciones) RETURNING IdOrigenDeDatos INTO nid;
    m := m || jsonb_build_object('o' || r.IdOrigenDeDatos, nid);
  END LOOP;
  FOR r IN SELECT * FROM jsonb_populate_recordset(NULL::OrigenDeDatosTabla, c->'origendedatostabla') LOOP
    INSERT INTO OrigenDeDatosTabla (IdOrigenDeDatos, NombreTabla) VALUES ((m->>('o' || r.IdOrigenDeDatos))::integer, r.NombreTabla)
    RETURNING IdOrigenDeDatosTabla INTO nid;
    m := m || jsonb_build_object('t' || r.IdOrigenDeDatosTabla, nid);
  END LOOP;
  FOR r IN SELECT * FROM jsonb_populate_recordset(NULL::OrigenDeDatosVista, c->'origendedatosvista') LOOP
    INSERT INTO OrigenDeDatosVista (IdOrigenDeDatos, NombreVista) VALUES ((m->>('o' || r.IdOrigenDeDatos))::integer, r.NombreVista)
    RETURNING IdOrigenDeDatosVista INTO nid;
    m := m || jsonb_build_object('v' || r.IdOrigenDeDatosVista, nid);
  END LOOP;
  FOR r IN SELECT * FROM jsonb_populate_recordset(NULL::Atributo, c->'atributo') ORDER BY IdAtributo LOOP
    INSERT INTO Atributo (IdProceso, IdOrigenDeDatosTabla, IdOrigenDeDatosVista, IdAtributoRelacionado, Nombre, TipoAtributo, TipoDeDato,
      EsClavePrimaria, Identidad, PermiteNulo, DefaultValue)
    VALUES ((m->>('p' || r.IdProceso))::integer, (m->>('t' || r.IdOrigenDeDatosTabla))::integer, (m->>('v' || r.IdOrigenDeDatosVista))::integer,
      coalesce((m->>('a' || r.IdAtributoRelacionado))::integer, r.IdAtributoRelacionado), r.Nombre, r.TipoAtributo, r.TipoDeDato,
      r.EsClavePrimaria, r.Identidad, r.PermiteNulo, r.DefaultValue)
    RETURNING IdAtributo INTO nid;
    m := m || jsonb_build_object('a' || r.IdAtributo, nid);
  END LOOP;
END $$;
