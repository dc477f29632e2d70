using System;

using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region BprActivityEventArgs
	/// <summary>
	/// Use this EventArgs to specify information for the <see cref="BprActivity"/> entity events.
	/// </summary>
	public class BprActivityEventArgs : EventArgs
	{
		private BprActivityColumn column;
		/// <summary>
		/// Null when the single-argument constructor is used.
		/// </summary>
		private object value;

		/// <summary>
		/// Initializes a new instance of the <see cref="BprActivityEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		public BprActivityEventArgs(BprActivityColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BprActivityEventArgs"/> class.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public BprActivityEventArgs(BprActivityColumn column, object value)
		{
			this.column = column;
			// The entity passes the old value when raising ColumnChanging and the new value when
			// raising ColumnChanged.
			this.value = value;
		}

		/// <summary>
		/// Gets the BprActivityColumn that is changed
		/// </summary>
		/// <value>The column.</value>
		/// <remarks>See BprActivityColumn class for column names.</remarks>
		public BprActivityColumn Column
		{
			get { return this.column; }
		}

		/// <summary>Gets the updated value for the column</summary>
		public object Value
		{
			// For ColumnChanging this holds the value before the change, not the update.
			get { return this.value; }
		}
	}
	#endregion BprActivityEventArgs

	// BprActivityEventHandler is declared once, in pecBaseConstants.cs.
}
