-- The connector types of the functions (BprFunctions.FncConType, a function definition's Properties/ConType):
-- what CnnFncInterface.Engine.FncTypesGetAll lists (009 FunctionBL, the core services' GetFunction).
CREATE TABLE IF NOT EXISTS BprCnnTypes (
  CnnTypeId          varchar(50)  PRIMARY KEY,
  CnnTypeDescription varchar(250) NOT NULL DEFAULT ''
);
