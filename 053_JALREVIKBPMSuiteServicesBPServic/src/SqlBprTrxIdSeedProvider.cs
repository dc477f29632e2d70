#region Using Directives

using System;
using System.ComponentModel;
using System.Data.Common;
using System.Xml.XPath;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// This class is the Custom Data Access Object (DAO) component that extends the abstract <see cref="SqlBprTrxIdSeedProviderBase"/> class,
	/// which provide all the necessary functionalities to fill entities from the database.
	/// The property <see cref="EntityProviderBaseCore{TEntity, TKey}.EnableEntityTracking"/> from DataRepository class define if fetched Entity DataSource
	/// will be placed into the EntityManager for change tracking, or whether to load data from the EntityManager rather than the DataSource.
	/// This class can override methods defined in the partial class <c>BprTrxIdSeedProviderBase</c>
	/// </summary>
	[DataObject, CLSCompliant(true)]
	public class SqlBprTrxIdSeedProvider : SqlBprTrxIdSeedProviderBase
	{
		/// <summary>
		/// Passes all three settings straight to the base constructor, which stores them unchanged;
		/// no defaults are applied here, so a null connection string or provider name stays null
		/// until a property setter replaces it.
		/// </summary>
		public SqlBprTrxIdSeedProvider(string connectionString, bool useStoredProcedure, string providerInvariantName)
			: base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}
	}
}
