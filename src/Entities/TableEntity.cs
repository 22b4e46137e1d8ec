namespace VisualDB.Entities
{
	/// <summary>
	/// Holds table information
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Name={Name}")]
	public class TableEntity
	{
		#region Member Variables

		/// <summary>
		/// Hidden in the debugger, since the Name property and DebuggerDisplay already show this
		/// value.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _name;

        #endregion

		#region Properties

		/// <summary>
		/// The name of the table
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		#endregion
	}
}
