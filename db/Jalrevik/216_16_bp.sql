-- The procedures 009 FunctionBL (the core services' GetFunction) calls through BaseDAC (SSO_SECURITY), with
-- its parameter names (030 names them apart on BusinessProcess): the function of the repository
-- (db/BpRepository) and the package of db/Jalrevik/152_bp.sql.

-- [CNM_EN_FncGetOne] @FncId: the function.
CREATE OR REPLACE FUNCTION cnm_en_fncgetone(fncid integer DEFAULT NULL)
RETURNS TABLE("FncId" integer, "FncConType" varchar, "FncCategory" varchar, "FncVersion" varchar, "FncDescription" varchar, "FncDefinition" bytea)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.fncid, x.fnccontype, x.fnccategory, x.fncversion, x.fncdescription, x.fncdefinition
    FROM bprepository.bprfunctions x WHERE x.fncid = fncid;
END $$;

-- [CNN_PK_PackageGetOne] @PkgId: the package.
CREATE OR REPLACE FUNCTION cnn_pk_packagegetone(pkgid integer DEFAULT NULL)
RETURNS TABLE("PkgId" integer, "PkgType" varchar, "PkgDescription" varchar, "PkgDefinition" bytea) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.pkgid, x.pkgtype, x.pkgdescription, x.pkgdefinition FROM bprpackages x WHERE x.pkgid = pkgid;
END $$;

-- [USR_LD_OrgProfGetAllByUsrId] @pUsrId: the organizations, units and profiles the user holds, the default first
-- (155 UsrLoginDefault.Engine.OrgProfGetAllByUsrId: the inboxes 009 InstanceInfoBL looks the instance up in).
CREATE OR REPLACE FUNCTION usr_ld_orgprofgetallbyusrid(pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "ProfId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.OrgId, pu.UoId, pu.ProfId FROM UsrOrgUoProfUsers pu WHERE pu.UsrId = pusrid AND pu.Activo
    ORDER BY pu.OrgDefault DESC, pu.OrgId, pu.UoId, pu.ProfId;
END $$;
