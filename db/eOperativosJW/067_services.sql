-- The services control panel (067 ServicesControlPanelInterface): the suite's services and their
-- methods, each switched on or off. A service or method without a row counts as on.
CREATE TABLE IF NOT EXISTS SvcServices (
  IDService smallint PRIMARY KEY,
  Name      varchar(100) NOT NULL UNIQUE,
  Alias     varchar(100),
  URL       varchar(250),
  IsActive  boolean NOT NULL DEFAULT true
);
CREATE TABLE IF NOT EXISTS SvcMethods (
  IDMethod  serial PRIMARY KEY,
  IDService smallint NOT NULL REFERENCES SvcServices(IDService),
  Name      varchar(100) NOT NULL,
  IsActive  boolean NOT NULL DEFAULT true,
  UNIQUE (IDService, Name)
);
-- The names the code compares with (067 JALREVIKService, 059 PDGS, 047 BPRESI).
INSERT INTO SvcServices (IDService, Name, Alias, URL) VALUES
  (1, 'Designer Service', 'Designer', NULL),
  (2, 'Digital Gate Service', 'DigitalGate', 'http://127.0.0.1:8059/PDGS'),
  (3, 'Designer BPMN Service', 'DesignerBPMN', NULL),
  (4, 'Business Rules Service', 'BusinessRules', NULL)
ON CONFLICT DO NOTHING;

-- [SVC_SC_GetAllServices]
CREATE OR REPLACE FUNCTION svc_sc_getallservices()
RETURNS TABLE("IDService" smallint, "Name" varchar, "Alias" varchar, "URL" varchar, "IsActive" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.IDService, s.Name, s.Alias, s.URL, s.IsActive FROM SvcServices s ORDER BY s.IDService;
END $$;

-- [SVC_SC_GellAllServicesByState] @pReturnActive (1 on, 0 off)
CREATE OR REPLACE FUNCTION svc_sc_gellallservicesbystate(preturnactive smallint DEFAULT NULL)
RETURNS TABLE("IDService" smallint, "Name" varchar, "Alias" varchar, "URL" varchar, "IsActive" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.IDService, s.Name, s.Alias, s.URL, s.IsActive FROM SvcServices s
    WHERE s.IsActive = (preturnactive <> 0) ORDER BY s.IDService;
END $$;

-- [SVC_SC_GetStateById] @pID
CREATE OR REPLACE FUNCTION svc_sc_getstatebyid(pid smallint DEFAULT NULL)
RETURNS TABLE("IsActive" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.IsActive FROM SvcServices s WHERE s.IDService = pid;
END $$;

-- [SVC_SC_GetStateByName] @pName
CREATE OR REPLACE FUNCTION svc_sc_getstatebyname(pname varchar DEFAULT NULL)
RETURNS TABLE("IsActive" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.IsActive FROM SvcServices s WHERE s.Name = pname;
END $$;

-- [SVC_SC_SetServiceState] @pName, @pActivate
CREATE OR REPLACE FUNCTION svc_sc_setservicestate(pname varchar DEFAULT NULL, pactivate smallint DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE SvcServices SET IsActive = (pactivate <> 0) WHERE Name = pname;
END $$;

-- [SVC_MT_GetMethodsByService] @pServiceName
CREATE OR REPLACE FUNCTION svc_mt_getmethodsbyservice(pservicename varchar DEFAULT NULL)
RETURNS TABLE("IDMethod" smallint, "IDService" smallint, "Name" varchar, "IsActive" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT m.IDMethod::smallint, m.IDService, m.Name, m.IsActive FROM SvcMethods m
    JOIN SvcServices s ON s.IDService = m.IDService WHERE s.Name = pservicename ORDER BY m.Name;
END $$;

-- [SVC_MT_GellAllMethodsByState] @pServiceName, @pReturnActive
CREATE OR REPLACE FUNCTION svc_mt_gellallmethodsbystate(pservicename varchar DEFAULT NULL, preturnactive smallint DEFAULT NULL)
RETURNS TABLE("IDMethod" smallint, "IDService" smallint, "Name" varchar, "IsActive" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT m.IDMethod::smallint, m.IDService, m.Name, m.IsActive FROM SvcMethods m
    JOIN SvcServices s ON s.IDService = m.IDService
    WHERE s.Name = pservicename AND m.IsActive = (preturnactive <> 0) ORDER BY m.Name;
END $$;

-- [SVC_MT_GetMethodState] @pServiceName, @pMethodName
CREATE OR REPLACE FUNCTION svc_mt_getmethodstate(pservicename varchar DEFAULT NULL, pmethodname varchar DEFAULT NULL)
RETURNS TABLE("IsActive" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT m.IsActive FROM SvcMethods m JOIN SvcServices s ON s.IDService = m.IDService
    WHERE s.Name = pservicename AND m.Name = pmethodname;
END $$;

-- [SVC_MT_SetMethodState] @pServiceName, @pMethodName, @pActivate: a method switched for the first
-- time gets its row.
CREATE OR REPLACE FUNCTION svc_mt_setmethodstate(pservicename varchar DEFAULT NULL, pmethodname varchar DEFAULT NULL, pactivate smallint DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO SvcMethods (IDService, Name, IsActive)
    SELECT s.IDService, pmethodname, (pactivate <> 0) FROM SvcServices s WHERE s.Name = pservicename
  ON CONFLICT (IDService, Name) DO UPDATE SET IsActive = EXCLUDED.IsActive;
END $$;

-- [SVC_SC_SetAllMethodState] @pServiceName, @pActivate
CREATE OR REPLACE FUNCTION svc_sc_setallmethodstate(pservicename varchar DEFAULT NULL, pactivate smallint DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE SvcMethods m SET IsActive = (pactivate <> 0) FROM SvcServices s
    WHERE s.IDService = m.IDService AND s.Name = pservicename;
END $$;
