namespace VisualDB.Helpers
{
	/// <summary>
	/// Class ControllerUI.
	/// </summary>
	public class ControllerUI
	{

		#region Locals

		/// <summary>
		/// The _instance
		/// </summary>
		private static ControllerUI _instance;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static ControllerUI Instance
		{
			get
			{
				if (_instance == null)
					_instance = new ControllerUI();
				return _instance;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Changes the view.
		/// </summary>
		/// <param name="viewUI">The view UI.</param>
		public void ChangeView(ViewUIEnum viewUI)
		{
			// Every case is empty, so calling this has no effect for any view.
			switch (viewUI)
			{
				case ViewUIEnum.RegisterDatabase:
					break;
				case ViewUIEnum.AddEditTable:
					break;
				case ViewUIEnum.Query:
					break;
			}
		}

		#endregion

	}
}
