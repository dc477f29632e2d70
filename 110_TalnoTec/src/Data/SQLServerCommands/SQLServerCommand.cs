/*
 * Generates parameterised SQL text for every entity class by reflecting over its properties and
 * their marker attributes, once per process. GetInstance creates the single factory and runs
 * Configure. Configure walks each entity's properties, builds INSERT, UPDATE, SELECT, select-by-id
 * and DELETE strings, and records the property names each statement needs bound. Repositories then
 * look up the list by entity type and pick a command by its SQLServerCommandType.
 */
using TalnoTec.Data.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalnoTec.Data.SQLServerCommands
{
    public enum SQLServerCommandType
    {
        InsertCommand = 1,
        UpdateCommand = 2,
        SelectAllCommand = 3,
        DeleteCommand = 4,
        SelectByIdCommand = 5
    }

    /// <summary>
    /// One generated statement: its SQL text, the property names to bind, and which kind of
    /// statement it is.
    /// </summary>
    public class SQLServerCommand
    {
        public SQLServerCommand()
        {
            // Starts empty so commands built without parameters, such as select-all, still have a
            // list rather than null.
            Parameters = new List<string>();
        }
        public string Command { get; set; }

        public List<string> Parameters { get; set; }

        public SQLServerCommandType SQLServerCommandType { get; set; }
    }

    /// <summary>
    /// Builds and caches SQL text for every class in TalnoTec.Entities, keyed by type.
    /// </summary>
    public class BaseSQLServerCommandFactory
    {
        /// <summary>
        /// Created lazily by GetInstance and kept for the life of the process.
        /// </summary>
        private static BaseSQLServerCommandFactory _instance;

        /// <summary>
        /// Five commands per entity type, filled only by Configure.
        /// </summary>
        private readonly Dictionary<Type, List<SQLServerCommand>> _commandsDictionary;

        private readonly string _nameSpace;

        private BaseSQLServerCommandFactory()
        {
            _nameSpace = "TalnoTec.Entities";
            _commandsDictionary = new Dictionary<Type, List<SQLServerCommand>>();
        }

        public static BaseSQLServerCommandFactory GetInstance()
        {
            // Configure runs on the first call before the instance is handed out; later calls
            // reuse the same cached commands.
            if (_instance == null)
            {
                _instance = new BaseSQLServerCommandFactory();

                _instance.Configure();
            }
            
            return _instance;
        }

        /// <summary>
        /// Calling Configure a second time on the same instance throws ArgumentException, because
        /// Dictionary.Add rejects a type that is already present.
        /// </summary>
        public void Configure()
        {
            // Only classes in the executing assembly whose namespace is exactly TalnoTec.Entities
            // are included; classes in nested namespaces are not.
            var types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsClass && t.Namespace == _nameSpace).ToList();
            foreach (var type in types)
            {
                var sqlServerCommands = new List<SQLServerCommand>();
                // PK and IDENTITY hold property names and start empty, so the equality checks
                // below stay false until both attributes have been seen.
                string PK = string.Empty;
                string IDENTITY = string.Empty;
                // The insert names its parameters after the properties; the other commands use
                // positional "?" placeholders, bound in property declaration order.
                string insertCommand = "INSERT INTO " + type.Name + " (";
                string insertCommandValues = "VALUES (";
                string updateCommand = "UPDATE " + type.Name;
                string updateCommandSet = " SET ";
                string selectAllCommand = "SELECT * FROM " + type.Name;
                string selectByCommand = selectAllCommand + " WHERE ";
                string selectToGetId = "SELECT TOP 1 * FROM " + type.Name;
                string deleteCommand = "DELETE FROM " + type.Name;
                // IsIdentity turns true once a property carries both PrimaryKey and Identity,
                // whichever attribute reflection returns first, and it is not reset between the
                // properties of one type.
                bool IsIdentity = false;
                bool IsAuditDate = false;
                List<string> insertParameters = new List<string>();
                List<string> updateParameters = new List<string>();
                List<string> selectByIdParameters = new List<string>();
                List<string> propertiesPk = new List<string>();
                // iCount counts saved properties from 1 and decides where separators go; NotSave
                // properties do not advance it.
                int iCount = 1;
                foreach (var property in type.GetProperties())
                {
                    // Reset for each property because the flag is declared outside the loop.
                    IsAuditDate = false;
                    bool isPropertySave = true;
                    foreach(var attr in property.GetCustomAttributes(false))
                    {
                        if (attr.GetType() == typeof(IdentityAttribute))
                        {
                            IDENTITY = property.Name;
                            if (PK.Equals(IDENTITY))
                            {
                                IsIdentity = true;
                            }
                        }
                        if (attr.GetType() == typeof(PrimaryKeyAttribute))
                        {
                            PK = property.Name;
                            if (PK.Equals(IDENTITY))
                            {
                                IsIdentity = true;
                            }
                            selectByIdParameters.Add(PK);
                            propertiesPk.Add(PK);
                        }
                        if (attr.GetType() == typeof(NotSaveAttribute))
                        {
                            isPropertySave = false;
                        }
                        if(attr.GetType() == typeof(AuditDateAttribute))
                        {
                            IsAuditDate = true;
                        }
                    }
                    if(isPropertySave)
                    {
                        // The identity primary key is skipped from INSERT and SET wherever it stands;
                        // when it is first, the separator check at iCount 2 avoids a leading comma.
                        if (!(property.Name == IDENTITY && IDENTITY == PK))
                        {
                            if (iCount > 1)
                            {
                                // At iCount 2 the only earlier saved property may have been the
                                // identity key, which wrote nothing, so the comma is added only
                                // when no identity key has been seen.
                                if (iCount == 2)
                                {
                                    if (!IsIdentity)
                                    {
                                        insertCommand = insertCommand + ", ";
                                        insertCommandValues = insertCommandValues + ", ";
                                        updateCommandSet = updateCommandSet + ", ";
                                    }
                                }
                                else
                                {
                                    insertCommand = insertCommand + ", ";
                                    insertCommandValues = insertCommandValues + ", ";
                                    updateCommandSet = updateCommandSet + ", ";
                                }
                            }
                            insertCommand = insertCommand + property.Name;
                            // An AuditDate column is listed in the INSERT column list but takes
                            // GETDATE(), and it gets no entry in insertParameters, so the
                            // repository binds nothing for it.
                            if (!IsAuditDate)
                            {
                                insertCommandValues = insertCommandValues + "@" + property.Name;
                                insertParameters.Add(property.Name);
                            } else
                            {
                                insertCommandValues = insertCommandValues + "GETDATE()";
                            }
                            updateCommandSet = updateCommandSet + property.Name + " = ?";
                        }
                        // updateParameters gets every saved property, including the identity key
                        // that SET leaves out.
                        updateParameters.Add(property.Name);
                        iCount++;
                    }
                }

                // For UsrAudit this yields INSERT INTO UsrAudit (UsrId, AuditDate, ServiceId,
                // EntityId, OperationId, Added, Modified, Deleted) VALUES (@UsrId, GETDATE(),
                // @ServiceId, @EntityId, @OperationId, @Added, @Modified, @Deleted).
                insertCommand = insertCommand + ") " + insertCommandValues + ")";
                // Identity-keyed inserts get a trailing SELECT SCOPE_IDENTITY() so the new key
                // comes back as a result set; UsrAuditService, whose key is not an identity, gets
                // none.
                insertCommand += (IsIdentity) ? "  SELECT SCOPE_IDENTITY()" : string.Empty;
                // For UsrAuditService this gives UPDATE UsrAuditService SET UsrAuditServiceId = ?,
                // Description = ?, SvcId = ? WHERE UsrAuditServiceId = ?.
                updateCommand = updateCommand + updateCommandSet + " WHERE " + PK + " = ?";
                deleteCommand = deleteCommand + " WHERE " + PK + " = ?";
                selectByCommand = selectByCommand + PK + " = ?";
                selectToGetId = selectToGetId + " ORDER BY " + PK + " DESC";

                // Each type gets exactly these five commands in this order; select-all keeps the
                // constructor's empty parameter list.
                sqlServerCommands.Add(new SQLServerCommand { Command = insertCommand, SQLServerCommandType = SQLServerCommandType.InsertCommand, Parameters = insertParameters });
                sqlServerCommands.Add(new SQLServerCommand { Command = updateCommand, SQLServerCommandType = SQLServerCommandType.UpdateCommand, Parameters = updateParameters });
                sqlServerCommands.Add(new SQLServerCommand { Command = selectAllCommand, SQLServerCommandType = SQLServerCommandType.SelectAllCommand });
                sqlServerCommands.Add(new SQLServerCommand { Command = selectByCommand, SQLServerCommandType = SQLServerCommandType.SelectByIdCommand, Parameters = selectByIdParameters });
                sqlServerCommands.Add(new SQLServerCommand { Command = deleteCommand, SQLServerCommandType = SQLServerCommandType.DeleteCommand, Parameters = propertiesPk });
                _commandsDictionary.Add(type, sqlServerCommands);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type Configure did not register, and returns the
        /// cached list itself rather than a copy.
        /// </summary>
        public List<SQLServerCommand> GetCommandsPerEntity(Type entidad)
        {
            return _commandsDictionary[entidad];
        }
    }
}
