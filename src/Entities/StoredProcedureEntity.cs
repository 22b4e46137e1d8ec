namespace VisualDB.Entities
{
	/// <summary>
	/// Holds stored procedure data
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Name={Name}")]
	public class StoredProcedureEntity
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
		/// The name of the stored procedure
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		#endregion
	}
}
