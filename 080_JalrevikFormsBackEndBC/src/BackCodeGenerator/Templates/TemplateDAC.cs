/*
 * Generates the C# source of a table's data access class as one string. It first emits the view
 * template's output for the table's name, then a partial class of the same name holding Insert,
 * Update, an optional Delete and DeleteByParam, each opening its own SqlConnection from the
 * decrypted "ConnectionStringKey" string and running through Dapper. Which column is the identity,
 * and which is the key, decides the Insert form and whether Delete exists. The three column
 * queries in TransformText are computed once and drive every later branch.
 */
namespace Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.Templates
{
    using System.Linq;
    using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.CustomCode;
    using RF = Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;

    /// <summary>
    /// Data access class of one table of the data source: the code TemplateDACVistas writes for a
    /// view (GetAll and GetByParam over Dapper), under the table's name, and a second part of the
    /// class with the Insert, Update, Delete and DeleteByParam the generated API controllers call:
    /// Insert writes a row's columns but its identity and sets the row's identity to the new one,
    /// Update sets the first dictionary's columns on the rows the second one's match, Delete
    /// removes the row of a key (the identity, else the primary key; a table with neither has no
    /// Delete), DeleteByParam the rows the dictionary's columns match; every value a parameter.
    /// </summary>
    public class TemplateDAC : TemplateDACBase
    {
        /// <summary>
        /// Set by the constructor. TransformText reads it on every call.
        /// </summary>
        public DACModel model = null;

        public TemplateDAC(DACModel pModel)
        {
            this.model = pModel;
        }

        /// <summary>The generated lines that build szSqlWhere ("[col] = @pN AND ...") and its parameters from pConditionValues.</summary>
        private const string SqlWhereFromConditions =
            "            // Set Sql Where\r\n            foreach (KeyValuePair<string, object> oKeyValuePair in pConditionValues)\r\n            {\r\n" +
            "                if (string.IsNullOrWhiteSpace(szSqlWhere) == false)\r\n                    szSqlWhere += \" AND \";\r\n\r\n" +
            "                szSqlWhere = string.Format(\"{0} [{1}] = @p{2}\", szSqlWhere, oKeyValuePair.Key.Replace(\"]\", \"]]\"), nParamIndex);\r\n" +
            "                oParameters.Add(\"p\" + nParamIndex, oKeyValuePair.Value);\r\n                nParamIndex++;\r\n            }\r\n\r\n";

        public virtual string TransformText()
        {
            // The non-identity column names, in the table's column order, serve as both the INSERT
            // column list and Dapper's @parameter names. Dapper fills those parameters from the
            // row object's properties, so each property must carry its column's name.
            string[] aszColumns = model.Table.Columns.Where(c => !c.IsIdentity).Select(c => c.Name).ToArray();
            Elrevio.Framework.DataBase.DataEntities.Column oIdentity = model.Table.Columns.FirstOrDefault(c => c.IsIdentity);
            // The key is the identity when the table has one, else the first primary key column.
            // For a composite key only its first column is used. When both are null, no Delete is
            // emitted.
            Elrevio.Framework.DataBase.DataEntities.Column oKey = oIdentity ?? model.Table.Columns.FirstOrDefault(c => c.IsPrimaryKey);

            // A view holding only the table's name makes the view template emit GetAll and
            // GetByParam under the class name Table.Name + DACSuffix. The partial class written
            // below shares that name.
            this.Write(new TemplateDACVistas(new DACModelView(new RF.View { Name = model.Table.Name }, model.DACSuffix, model.BESuffix)).TransformText());
            this.Write("\r\n\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.NameSpaces[DeployBC.Namespace.BackEndDAC]));
            this.Write("\r\n{\r\n    public partial class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
            this.Write(this.ToStringHelper.ToStringWithCulture(model.DACSuffix));
            this.Write("\r\n    {\r\n        public static void Insert(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
            this.Write(this.ToStringHelper.ToStringWithCulture(model.BESuffix));
            this.Write(" p");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
            this.Write(")\r\n        {\r\n            // Get ConnectionString\r\n            string szCnnString = CnnStr" +
                    "ingProvider.GetDecryptedCnnStringByCnnKey(\"ConnectionStringKey\");\r\n\r\n            // " +
                    "Insert values (the identity is the database's, set back on the row)\r\n            using (IDbConnection db = new SqlConnection(szCnnString))" +
                    "\r\n            {\r\n                ");
            // With an identity, for example table Customer, suffixes DAC and BE, identity Id, this
            // emits "pCustomer.Id = db.QuerySingle<CustomerBE>(". The statement then reads back
            // the new identity and assigns it to the row passed in.
            if (oIdentity != null)
            {
                this.Write("p");
                this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(oIdentity.Name));
                this.Write(" = db.QuerySingle<");
                this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
                this.Write(this.ToStringHelper.ToStringWithCulture(model.BESuffix));
                this.Write(">(\"INSERT INTO [");
            }
            else
                this.Write("db.Execute(\"INSERT INTO [");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
            this.Write("] (");
            // With columns Name and City this writes "[Name], [City]" here and "@Name, @City" at
            // the next write.
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", aszColumns.Select(c => "[" + c + "]"))));
            this.Write(") VALUES (");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", aszColumns.Select(c => "@" + c))));
            if (oIdentity != null)
            {
                // SCOPE_IDENTITY() is cast to the identity column's own DataType and aliased to
                // its name. That lets QuerySingle map the single result column onto the BE's
                // identity property, which is then read at the next write.
                this.Write("); SELECT CAST(SCOPE_IDENTITY() AS ");
                this.Write(this.ToStringHelper.ToStringWithCulture(oIdentity.DataType));
                this.Write(") AS [");
                this.Write(this.ToStringHelper.ToStringWithCulture(oIdentity.Name));
                this.Write("]");
            }
            else
                this.Write(")");
            this.Write("\", p");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
            this.Write(")");
            if (oIdentity != null)
            {
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(oIdentity.Name));
            }
            // The SET loop and the WHERE loop share nParamIndex. With one update value and one
            // condition, SET gets @p0 and WHERE gets @p1. Restarting the count would reuse
            // parameter names across the two clauses. A "]" in a key is doubled so the name stays
            // inside its brackets.
            this.Write(";\r\n            }\r\n        }\r\n\r\n        public static void Update(Dictionary<string, object> pUpdateValues, " +
                    "Dictionary<string, object> pConditionValues)\r\n        {\r\n            string szSqlSet = string.Empty;\r\n" +
                    "            string szSqlWhere = string.Empty;\r\n            DynamicParameters oParameters = new DynamicParam" +
                    "eters();\r\n            int nParamIndex = 0;\r\n\r\n            // Get ConnectionString\r\n            string szCnnString = CnnStr" +
                    "ingProvider.GetDecryptedCnnStringByCnnKey(\"ConnectionStringKey\");\r\n\r\n            // " +
                    "Set Sql Set\r\n            foreach (KeyValuePair<string, object> oKeyValuePair in pUpdateValues)\r\n            {\r\n" +
                    "                if (string.IsNullOrWhiteSpace(szSqlSet) == false)\r\n                    szSqlSet += \", \";\r\n\r\n" +
                    "                szSqlSet = string.Format(\"{0}[{1}] = @p{2}\", szSqlSet, oKeyValuePair.Key.Replace(\"]\", \"]]\"), nParamIndex);\r\n" +
                    "                oParameters.Add(\"p\" + nParamIndex, oKeyValuePair.Value);\r\n                nParamIndex++;\r\n            }\r\n\r\n");
            // The WHERE part comes after the SET part so it takes the parameter numbers following
            // SET's.
            this.Write(SqlWhereFromConditions);
            this.Write("            // Update values\r\n            using (IDbConnection db = new SqlConnection(szCnnString))\r\n            {\r\n" +
                    "                // UPDATE [Table] SET [FieldA] = @p0 WHERE [FieldB] = @p1\r\n                db.Execute(\"UPDATE [");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
            this.Write("] SET \" + szSqlSet + \" WHERE \" + szSqlWhere, oParameters);\r\n            }\r\n        }\r\n");
            if (oKey != null)
            {
                // The generated Delete takes the key value as object, so the caller must pass a
                // value of the key column's type.
                this.Write("\r\n        public static void Delete(object pId)\r\n        {\r\n            // Get ConnectionString\r\n" +
                        "            string szCnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey(\"ConnectionStringKey\");\r\n\r\n" +
                        "            // Delete the row of the key\r\n            using (IDbConnection db = new SqlConnection(szCnnString))\r\n" +
                        "            {\r\n                db.Execute(\"DELETE FROM [");
                this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
                this.Write("] WHERE [");
                this.Write(this.ToStringHelper.ToStringWithCulture(oKey.Name));
                // The anonymous object new { pId } supplies a parameter named pId, matching @pId
                // in the statement.
                this.Write("] = @pId\", new { pId });\r\n            }\r\n        }\r\n");
            }
            this.Write("\r\n        public static void DeleteByParam(Dictionary<string, object> pConditionValues)\r\n        {\r\n" +
                    "            string szSqlWhere = string.Empty;\r\n            DynamicParameters oParameters = new DynamicParameters();\r\n" +
                    "            int nParamIndex = 0;\r\n\r\n            // Get ConnectionString\r\n" +
                    "            string szCnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey(\"ConnectionStringKey\");\r\n\r\n");
            // DeleteByParam starts nParamIndex at 0 and has no SET clause, so its WHERE parameters
            // are @p0, @p1, and so on.
            this.Write(SqlWhereFromConditions);
            this.Write("            // Delete values\r\n            using (IDbConnection db = new SqlConnection(szCnnString))\r\n            {\r\n" +
                    "                // DELETE FROM [Table] WHERE [FieldA] = @p0\r\n                db.Execute(\"DELETE FROM [");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.Table.Name));
            this.Write("] WHERE \" + szSqlWhere, oParameters);\r\n            }\r\n        }\r\n    }\r\n}");
            // The string returned holds the view template's text followed by everything written
            // here.
            return this.GenerationEnvironment.ToString();
        }
    }
}
