using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	///	Provides data for the column events of the BprLogsActivity class.
	/// </summary>
	public class BprLogsActivityEventArgs : System.EventArgs
	{
		/// <summary>
		/// Initializes an instance of the <see cref="BprLogsActivityEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public BprLogsActivityEventArgs(BprLogsActivityColumn column)
		{
			// Value stays null with this constructor, so handlers must allow for a missing value.
			this.column = column;
		}
		
		/// <summary>
		/// Initializes an instance of the <see cref="BprLogsActivityEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public BprLogsActivityEventArgs(BprLogsActivityColumn column, object value)
		{	
			// Value is whatever the caller passes in; it is not copied or checked against the
			// column.
			this.column = column;
			this.value = value;
		}
	
		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <value>The column.</value>
		public BprLogsActivityColumn Column
		{
			get{return column;}
		}
		
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public object Value
		{
			get{return value;}
		}
	
		private BprLogsActivityColumn column;
		private object value;
	}
}
