namespace VisualDB.Helpers
{
	/// <summary>
	/// Enum ViewUIEnum
	/// </summary>
	public enum ViewUIEnum
	{
		/// <summary>
		/// The register database
		/// </summary>
		RegisterDatabase,
		/// <summary>
		/// The add edit table
		/// </summary>
		AddEditTable,
		/// <summary>
		/// The query
		/// </summary>
		Query
	}
}
