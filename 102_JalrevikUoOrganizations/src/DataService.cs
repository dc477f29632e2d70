/*
 * Gets a connection string at construction from a COM component, strips its Provider segment, and
 * keeps the result for every later call. Most public methods hand that string, a stored-procedure
 * name and their arguments to DataHelper. They return either an open IDataReader or the first
 * table of a DataSet. One method saves a caller's edited DataTable through Enterprise Library's
 * SqlDatabase, sending each changed row to an add, update or delete procedure. Every method
 * catches any failure and throws a new Exception whose message embeds the original exception's
 * full text.
 */
using System;
using System.Reflection;
using System.Data;
using System.Data.Common;

using Elrevio.LorneZa.Helpers.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Jalrevik.UoOrganizations 
{
      /// <summary>
      /// Instances become usable only after the constructor succeeds, because every data method
      /// reads the connection string it fills in.
      /// </summary>
      internal class DataService
      {
            /// <summary>
            /// Set once by the constructor and never changed by the shown methods. It is shared by
            /// every query and by the batch update.
            /// </summary>
            private string strCnn;

            private string StrCnn 
            {
                  get 
                  {
                        return strCnn;
                  }
                  set 
                  {
                        strCnn = value;
                  }
            }

            public DataService()
            {
                  // If the COM lookup or the string trimming fails, the wrapped exception leaves
                  // the constructor, so no half-built instance is returned.
                  strCnn = BuildCnnString();
            }

            private string BuildCnnString()
            {
                  Object objJalrevikCnnServer = null;
                  // Single argument passed as-is to the component's GetCnnString call.
                  Object[] objParam = { "DigitalGate" };
                  string strCnn, strFormat, strSeparator;
                  
                  int iLenCut = 0;
                  int iPos = 0;

                  // The segment starting at this key word, up to and including the next separator,
                  // is cut from the returned string.
                  strFormat = "Provider";
                  strSeparator = ";";

                  try   
                  {
                        // Builds a wrapper for the component named by this string, then asks it
                        // for the connection string by method name.
                        objJalrevikCnnServer = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
                        
                        strCnn = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)objJalrevikCnnServer).InvokeString("GetCnnString", objParam);
                        
                        // Worked example: for "Provider=X;Data Source=S", iPos is 0 and the next
                        // ';' is at 10. Remove(0, 11) then leaves "Data Source=S". If "Provider"
                        // is absent, iPos is -1, the next IndexOf throws, and the catch below
                        // rewraps the error.
                        iPos = strCnn.IndexOf( strFormat );
                        iLenCut = strCnn.IndexOf( strSeparator , iPos );
                        // SqlClient connection strings do not accept a Provider keyword, so it
                        // must be gone before SqlDatabase uses the string. If the segment has no
                        // trailing ';' and is not first, the count goes negative and Remove
                        // throws.
                        return strCnn.Remove( iPos , iLenCut - iPos + 1 );
                  }
                  catch ( Exception e )
                  {
                        // The original exception is not kept as InnerException. Only its ToString
                        // text, with stack trace, survives inside the new message.
                        throw ( new Exception ( "Error: problemas al intentar obtener la cadena de conexion de la base de datosde BAM.\n\rDetalle: " + e.ToString() ) );
                  }
                  finally 
                  {
                        objParam = null;
                  }
                  
            }
            
            /// <summary>
            /// The reader is returned unread and unclosed, so closing it and its underlying
            /// resources falls to the caller.
            /// </summary>
            public IDataReader USER_UO_OrgGetAllByUo( string pUoId )
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgGetAllByUo" , pUoId );
                  }
                  catch ( Exception e )
                  {
                        // Every method in this class uses this catch-and-rewrap pattern. Callers
                        // can catch only the base Exception type and must read details from
                        // Message.
                        throw ( new Exception ( "Error: problems when trying to return all the organizations assigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Same single-argument pattern as above, with a different procedure name. The ID is
            /// passed through unchecked, so null or empty values go to the procedure as given.
            /// </summary>
            public IDataReader USER_UO_OrgIdActiveGetAllByUo( string pUoId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgIdActiveGetAllByUo" , pUoId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations assigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            public IDataReader USER_UO_OrgAssignedGetAllByUo( string pUoId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgAssignedGetAllByUo" , pUoId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations assigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Arguments are passed positionally, so their order must match the procedure's
            /// parameter order: unit first, then user.
            /// </summary>
            public IDataReader USER_UO_OrgAssignedGetAllByUoByUser( string pUoId, string pUsrId )
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgAssignedGetAllByUoByUser" , pUoId , pUsrId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations assigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// pWhere goes to the procedure as an ordinary parameter value; any filtering with it
            /// happens inside the procedure.
            /// </summary>
            public IDataReader USER_UO_OrgAssignedGetAllByUoWhere( string pUoId, string pWhere )
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgAssignedGetAllByUoWhere" , pUoId , pWhere );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations unassigned to an operational unit with filters.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Three positional arguments in the order unit, filter, user, which the procedure's
            /// parameters must match.
            /// </summary>
            public IDataReader USER_UO_OrgAssignedGetAllByUoWhereByUser( string pUoId, string pWhere, string pUsrId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgAssignedGetAllByUoWhereByUser" , pUoId , pWhere , pUsrId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations unassigned to an operational unit with filters.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Counterpart of the assigned queries above, calling the unassigned-side procedure
            /// with the same unit argument.
            /// </summary>
            public IDataReader USER_UO_OrgUnAssignedGetAllByUo( string pUoId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgUnAssignedGetAllByUo" , pUoId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations unassigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            public IDataReader USER_UO_OrgUnAssignedGetAllByUoByUser( string pUoId, string pUsrId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgUnAssignedGetAllByUoByUser" , pUoId , pUsrId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations unassigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// The filter string is passed as a parameter, as in the assigned-side Where variants.
            /// </summary>
            public IDataReader USER_UO_OrgUnAssignedGetAllByUoWhere( string pUoId, string pWhere ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgUnAssignedGetAllByUoWhere" , pUoId , pWhere );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations unassigned to an operational unit with filters.\n\rDetail: " + e.ToString() ) );
                  }
            }

            public IDataReader USER_UO_OrgUnAssignedGetAllByUoWhereByUser( string pUoId, string pWhere, string pUsrId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_OrgUnAssignedGetAllByUoWhereByUser" , pUoId , pWhere , pUsrId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the actives organizations unassigned to an operational unit with filters.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Saves the rows of pDT in one UpdateDataSet call. The adapter sends Added rows to the
            /// add procedure, Modified rows to the update procedure, and Deleted rows to the delete
            /// procedure. Unchanged rows send nothing.
            /// </summary>
            public void USER_UO_OrgUpdateByUo( DataTable pDT ) 
            {
                  DataSet dsUsrGrs = null;
                  DbCommand sqlCmdI, sqlCmdU, sqlCmdD;

                  try 
                  {
                        SqlDatabase sqlDB = new SqlDatabase( strCnn );

                        sqlCmdI = sqlDB.GetStoredProcCommand( "USR_UO_OrgAddByUo" );
                        // Each parameter takes its value per row from the named source column. pDT
                        // must have OrgId, UoId, OrgUoDescription and Activo columns, or the
                        // update fails.
                        sqlDB.AddInParameter( sqlCmdI , "pOrgId" , SqlDbType.VarChar , "OrgId" , DataRowVersion.Current );
                        sqlDB.AddInParameter( sqlCmdI , "pUoId" , SqlDbType.VarChar , "UoId" , DataRowVersion.Current );
                        sqlDB.AddInParameter( sqlCmdI , "pOrgUoDescription" , SqlDbType.VarChar , "OrgUoDescription" , DataRowVersion.Current );
                        sqlDB.AddInParameter( sqlCmdI , "pActivo" , SqlDbType.Bit , "Activo" , DataRowVersion.Current );

                        sqlCmdU = sqlDB.GetStoredProcCommand( "USR_UO_OrgUpdateByUo" );
                        sqlDB.AddInParameter( sqlCmdU , "pOrgId" , SqlDbType.VarChar , "OrgId" , DataRowVersion.Current );
                        sqlDB.AddInParameter( sqlCmdU , "pUoId" , SqlDbType.VarChar , "UoId" , DataRowVersion.Current );
                        sqlDB.AddInParameter( sqlCmdU , "pOrgUoDescription" , SqlDbType.VarChar , "OrgUoDescription" , DataRowVersion.Current );
                        sqlDB.AddInParameter( sqlCmdU , "pActivo" , SqlDbType.Bit , "Activo" , DataRowVersion.Current );

                        sqlCmdD = sqlDB.GetStoredProcCommand( "USR_UO_OrgDeleteByUo" );
                        // Deleted rows have no Current version, so the delete command reads the
                        // Original values. It needs only the two key columns.
                        sqlDB.AddInParameter( sqlCmdD , "pOrgId" , SqlDbType.VarChar , "OrgId" , DataRowVersion.Original );
                        sqlDB.AddInParameter( sqlCmdD , "pUoId" , SqlDbType.VarChar , "UoId" , DataRowVersion.Original );
                        
                        dsUsrGrs = new DataSet();
                        // This renames the caller's own table. UpdateDataSet finds the table by
                        // this name. Tables.Add throws if pDT already belongs to another DataSet,
                        // so callers must pass a table not held by a DataSet.
                        pDT.TableName = "UsrOrgUos";
                        dsUsrGrs.Tables.Add( pDT );

                        // UpdateBehavior.Standard stops at the first row that fails. Rows already
                        // sent before it are not rolled back, because no transaction is used here.
                        sqlDB.UpdateDataSet( dsUsrGrs , "UsrOrgUos" , sqlCmdI , sqlCmdU , sqlCmdD , UpdateBehavior.Standard );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to update the organizations assigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
                  finally 
                  {
                        dsUsrGrs = null;
                        pDT = null;
                        sqlCmdI = null;
                        sqlCmdU = null;
                        sqlCmdD = null;
                  }
            }

            /// <summary>
            /// Reverse lookup: given an organization, it calls the procedure that lists operational
            /// units, returned as a reader.
            /// </summary>
            public IDataReader USER_ORG_UoAssignedGetAllByOrg( string pOrgId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UO_UoGetAllByOrg" , pOrgId );
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the organizations assigned to an operational unit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Only the first result set is returned. If the procedure yields no result set,
            /// Tables[0] throws and the catch rewraps it.
            /// </summary>
            public DataTable USR_OR_OrgUoGetAll() 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataSet( strCnn , "USR_OR_OrgUoGetAll" ).Tables[0];

                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the relation Organization-OperationalUnit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Like the method above, but passes a user ID to a per-user procedure and still
            /// returns only the first table.
            /// </summary>
            public DataTable USR_OR_OrgUoGetAllByUser( string pUsrId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataSet( strCnn , "USR_OR_OrgUoGetAllByUser" , pUsrId ).Tables[0];

                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the relation Organization-OperationalUnit.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// The filter string is passed as a parameter, and the first result table is returned
            /// fully loaded rather than as a reader.
            /// </summary>
            public DataTable USR_OR_OrgUoGetAllByWhere( string pWhere ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataSet( strCnn , "USR_OR_OrgUoGetAllByWhere" , pWhere ).Tables[0];
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the relation Organization-OperationalUnit by filter.\n\rDetail: " + e.ToString() ) );
                  }
            }
            
            public DataTable USR_OR_OrgUoGetAllByWhereByUser( string pWhere, string pUsrId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataSet( strCnn , "USR_OR_OrgUoGetAllByWhereByUser" , pWhere , pUsrId ).Tables[0];
                  }
                  catch ( Exception e )
                  {
                        throw ( new Exception ( "Error: problems when trying to return all the relation Organization-OperationalUnit by filter.\n\rDetail: " + e.ToString() ) );
                  }
            }

            /// <summary>
            /// Unlike the unit-first methods above, this passes the organization first and then the
            /// unit. Swapping the arguments would pass each value to the wrong parameter.
            /// </summary>
            public IDataReader USR_UT_ValidateUsersAssignedByUoOrg ( string pOrgId, string pUoId ) 
            {
                  try 
                  {
                        return DataHelper.SPExecuteDataReader( strCnn , "USR_UT_ValidateUsersAssignedByUoOrg" , pOrgId , pUoId );
                  }
                  catch ( Exception e ) 
                  {
                        throw ( new Exception ( "Error: problem when try to consult the state of a Profile is assigned.\n\rDetail: " + e.ToString() ) );
                  }
            }
      }
}
