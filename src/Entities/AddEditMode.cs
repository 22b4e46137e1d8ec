namespace VisualDB.Entities
{
	/// <summary>
	/// Enum AddEditMode
	/// </summary>
	public enum AddEditMode
	{
		/// <summary>
		/// The add
		/// </summary>
		Add,
		/// <summary>
		/// The edit
		/// </summary>
		Edit
	}
}
