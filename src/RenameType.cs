namespace VisualDB
{
	/// <summary>
	/// Enum RenameType
	/// </summary>
	public enum RenameType
	{
		/// <summary>
		/// The table
		/// </summary>
		Table,
		/// <summary>
		/// The view
		/// </summary>
		View,
		/// <summary>
		/// The stored procedure
		/// </summary>
		StoredProcedure
	}
}
