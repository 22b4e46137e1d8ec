using System.Collections.Generic;
using System.Data;
using VisualDB.Entities;

namespace VisualDB.DAL
{
	/// <summary>
	/// Enum ScriptType
	/// </summary>
	public enum ScriptType
	{
		/// <summary>
		/// The table
		/// </summary>
		Select,
		/// <summary>
		/// The unlabelled members after each documented group belong to that group: table scripts,
		/// then view scripts, then stored procedure scripts.
		/// </summary>
		SelectAll,
		Insert,
		Update,
		Delete,
		/// <summary>
		/// The view
		/// </summary>
		NewView,
		EditView,
		SelectView,
		/// <summary>
		/// The stored procedure
		/// </summary>
		NewStoredProcedure,
		EditStoredProcedure,
		ExecuteStoredProcedure,
	};

	/// <summary>
	/// Interface IDatabaseDAL
	/// </summary>
	public interface IDatabaseDAL
	{

		/// <summary>
		/// Gets or sets the database entity.
		/// </summary>
		/// <value>The database entity.</value>
		DatabaseEntity DatabaseEntity { get; set; }

		/// <summary>
		/// Gets the databases.
		/// </summary>
		/// <returns>List&lt;DatabaseEntity&gt;.</returns>
		List<DatabaseEntity> GetDatabases(out string errors);

		/// <summary>
		/// Gets a value indicating whether the connection is opened.
		/// </summary>
		/// <value><c>true</c> if this instance is opened; otherwise, <c>false</c>.</value>
		bool IsOpened { get; }

		/// <summary>
		/// Opens the connection.
		/// </summary>
		void Open();

		/// <summary>
		/// Closes the connection.
		/// </summary>
		void Close();

		/// <summary>
		/// Gets the tables.
		/// </summary>
		/// <returns>List&lt;TableEntity&gt;.</returns>
		List<TableEntity> GetTables();

		/// <summary>
		/// The rename, delete and save members return a string rather than throwing; GetDatabases,
		/// ExecuteQuery and ExecuteCommand report errors through an out parameter instead.
		/// </summary>
		string RenameTable(string oldName, string newName);

		string DeleteTable(TableEntity table);

		string SaveTable(bool newTable, TableEntity table, List<ColumnEntity> originalColumns, List<ColumnEntity> newColumns);

		List<ColumnEntity> GetColumns(TableEntity table);

		List<ColumnEntity> GetColumns(ViewEntity view);

		List<ViewEntity> GetViews();

		string RenameView(string oldName, string newName);

		string DeleteView(ViewEntity view);

		List<StoredProcedureEntity> GetStoredProcedures();

		string RenameStoredProcedure(string oldName, string newName);

		string DeleteStoredProcedure(StoredProcedureEntity storedProcedure);

		/// <summary>
		/// Callers read the out errors text to learn of failure instead of relying on an exception.
		/// </summary>
		DataSet ExecuteQuery(string query, out string errors);

		int ExecuteCommand(string query, out string errors);

		string GenerateScriptTable(ScriptType scriptType, TableEntity table);

		string GenerateScriptAddEditView(ViewEntity view, bool newView);

		string GenerateScriptSelectView(ViewEntity view);

		string GenerateScriptAddEditStoredProcedure(StoredProcedureEntity storedProcedure, bool newStoredProcedure);

		string GenerateScriptExecuteStoredProcedure(StoredProcedureEntity storedProcedure);
	}
}
