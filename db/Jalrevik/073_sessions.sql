-- Session tokens of the suite's users (073 SessionManager: the login pages create them, the portals and
-- services check them; 121 ServiceDAC reads them through SSO_SECURITY, which shares this database).
-- One row a token; Status 0 connected, 1 expired, 2 invalid.
CREATE TABLE IF NOT EXISTS UsrSessions (
  SessionId   serial PRIMARY KEY,
  UsrId       varchar(50)  NOT NULL,
  GUID        varchar(50)  NOT NULL,
  RemoteHost  varchar(100),
  CreateDate  timestamp    NOT NULL,
  DueDate     timestamp    NOT NULL,
  Status      integer      NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS usrsessions_guid ON UsrSessions (GUID);
CREATE INDEX IF NOT EXISTS usrsessions_usrid ON UsrSessions (UsrId);

-- [USR_SSN_GetLastNewOne] @pGUID, @pRemoteHost: the latest session of the token from the host.
CREATE OR REPLACE FUNCTION usr_ssn_getlastnewone(pguid varchar DEFAULT NULL, premotehost varchar DEFAULT NULL)
RETURNS TABLE("SessionId" integer, "DueDate" timestamp, "GUID" varchar, "Status" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.SessionId, s.DueDate, s.GUID, s.Status FROM UsrSessions s
    WHERE s.GUID = pguid AND s.RemoteHost IS NOT DISTINCT FROM premotehost
    ORDER BY s.SessionId DESC LIMIT 1;
END $$;

-- [USR_SSN_SetStatus] @pSessionId, @pStatus
CREATE OR REPLACE FUNCTION usr_ssn_setstatus(psessionid integer DEFAULT NULL, pstatus integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrSessions SET Status = pstatus WHERE SessionId = psessionid;
END $$;

-- [USR_SSN_UpdateDueDate] @pSessionId, @pDueDate
CREATE OR REPLACE FUNCTION usr_ssn_updateduedate(psessionid integer DEFAULT NULL, pduedate timestamp DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrSessions SET DueDate = pduedate WHERE SessionId = psessionid;
END $$;

-- [USR_SSN_GetLastNewOneConnectedByUser] @pUsrId, @pRemoteHost: the user's latest connected session
-- from the host.
CREATE OR REPLACE FUNCTION usr_ssn_getlastnewoneconnectedbyuser(pusrid varchar DEFAULT NULL, premotehost varchar DEFAULT NULL)
RETURNS TABLE("GUID" varchar, "SessionId" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.GUID, s.SessionId FROM UsrSessions s
    WHERE s.UsrId = pusrid AND s.RemoteHost IS NOT DISTINCT FROM premotehost AND s.Status = 0
    ORDER BY s.SessionId DESC LIMIT 1;
END $$;

-- [USR_SSN_ExistCount] @pUsrId, @pGUID, @pRemoteHost: how many sessions of the user from the host
-- hold the token.
-- 073 reads the count as ExecuteNonQuery's result: rows_affected.
DROP FUNCTION IF EXISTS usr_ssn_existcount(varchar, varchar, varchar);
CREATE OR REPLACE FUNCTION usr_ssn_existcount(pusrid varchar DEFAULT NULL, pguid varchar DEFAULT NULL, premotehost varchar DEFAULT NULL,
  OUT rows_affected integer) LANGUAGE plpgsql AS $$
BEGIN
  SELECT count(*)::integer INTO rows_affected FROM UsrSessions s
    WHERE s.UsrId = pusrid AND s.GUID = pguid AND s.RemoteHost IS NOT DISTINCT FROM premotehost;
END $$;

-- [USR_SSN_MakeAllExpired] @pUsrId: every connected session of the user expires.
DROP FUNCTION IF EXISTS usr_ssn_makeallexpired(varchar);
CREATE OR REPLACE FUNCTION usr_ssn_makeallexpired(pusrid varchar DEFAULT NULL, OUT rows_affected integer) LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrSessions SET Status = 1 WHERE UsrId = pusrid AND Status = 0;
  GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- [USR_SSN_AddOne] @pUsrId, @pGUID, @pRemoteHost, @pCreateDate, @pDueDate, @pStatus: the new session's
-- id as column Identity.
CREATE OR REPLACE FUNCTION usr_ssn_addone(pusrid varchar DEFAULT NULL, pguid varchar DEFAULT NULL, premotehost varchar DEFAULT NULL,
  pcreatedate timestamp DEFAULT NULL, pduedate timestamp DEFAULT NULL, pstatus integer DEFAULT NULL)
RETURNS TABLE("Identity" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY INSERT INTO UsrSessions (UsrId, GUID, RemoteHost, CreateDate, DueDate, Status)
    VALUES (pusrid, pguid, premotehost, pcreatedate, pduedate, coalesce(pstatus, 0)) RETURNING SessionId;
END $$;

-- [USR_SSN_GetLastNewOneConnected] @pGUID, @pRemoteHost: the latest connected session of the token
-- (from any host when none is given) and its user.
CREATE OR REPLACE FUNCTION usr_ssn_getlastnewoneconnected(pguid varchar DEFAULT NULL, premotehost varchar DEFAULT NULL)
RETURNS TABLE("SessionId" integer, "DueDate" timestamp, "GUID" varchar, "UsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.SessionId, s.DueDate, s.GUID, s.UsrId FROM UsrSessions s
    WHERE s.GUID = pguid AND (premotehost IS NULL OR s.RemoteHost = premotehost) AND s.Status = 0
    ORDER BY s.SessionId DESC LIMIT 1;
END $$;
