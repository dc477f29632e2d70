-- [USR_US_GetAllOrgUoProfByUserToOneUser] @pUsrId, @pUsrIdLogin: the organizations, operational units and
-- profiles the user holds, ordered by organization and unit as 105 Engine.UsrGetAllOrgUoProfToOneUser groups
-- them (PDGS UserGetAllOrgUoProf, the portal's organization part).
CREATE OR REPLACE FUNCTION usr_us_getallorguoprofbyusertooneuser(pusrid varchar DEFAULT NULL, pusridlogin varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar,
              "ProfId" varchar, "ProfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.OrgId, o.OrgDescription, pu.UoId, uo.UoDescription, pu.ProfId, p.ProfDescription
    FROM UsrOrgUoProfUsers pu
    JOIN UsrOrgDefinition o ON o.OrgId = pu.OrgId
    JOIN UsrUoDefinition uo ON uo.UoId = pu.UoId
    JOIN UsrProfDefinition p ON p.ProfId = pu.ProfId
    WHERE pu.UsrId = pusrid AND pu.Activo
    ORDER BY pu.OrgId, pu.UoId, pu.ProfId;
END $$;
