using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	///	Provides data for the column events of the BprState class.
	/// </summary>
	public class BprStateEventArgs : System.EventArgs
	{
		/// <summary>
		/// Initializes an instance of the <see cref="BprStateEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public BprStateEventArgs(BprStateColumn column)
		{
			// Value stays null with this constructor.
			this.column = column;
		}
		
		/// <summary>
		/// Initializes an instance of the <see cref="BprStateEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public BprStateEventArgs(BprStateColumn column, object value)
		{	
			this.column = column;
			// The setters pass the old value for ColumnChanging and the new value for
			// ColumnChanged.
			this.value = value;
		}
	
		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <value>The column.</value>
		public BprStateColumn Column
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
	
		private BprStateColumn column;
		private object value;
	}
}
