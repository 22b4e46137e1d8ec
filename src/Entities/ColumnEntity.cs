using System;

namespace VisualDB.Entities
{
	/// <summary>
	/// Holds column data
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Name={Name},Type={Type}")]
	public class ColumnEntity
	{
        #region Member Variables

		/// <summary>
		/// Fields are hidden in the debugger. The properties expose the same values, and
		/// DebuggerDisplay shows Name and Type.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _id;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _name;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _type;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _allowNulls;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _primaryKey;

		#endregion

		#region Properties

		/// <summary>
		/// The id of the column
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// The name of the column
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// The type of the column
		/// </summary>
		public string Type
		{
			// Kept as plain text. Nothing here checks it against any list of types.
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Allow nulls in column
		/// </summary>
		public bool AllowNulls
		{
			// Both flags default to false until set.
			get { return _allowNulls; }
			set { _allowNulls = value; }
		}

		/// <summary>
		/// Specifies if is primary key 
		/// </summary>
		public bool PrimaryKey
		{
			get { return _primaryKey; }
			set { _primaryKey = value; }
		}

		#endregion
	}
}
