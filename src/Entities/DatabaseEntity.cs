/*
 * Carries the connection settings for one database: its type, server, database name,
 * authentication mode and credentials. Name is not stored but built from the database and server
 * names on each read, so it always matches the current values.
 */
using System;

namespace VisualDB.Entities
{
	[System.Diagnostics.DebuggerDisplay("DatabaseType={DatabaseType}, ServerName={ServerName},DatabaseName={DatabaseName}")]
	public class DatabaseEntity
	{
        #region Member Variables

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private DatabaseType _databaseType;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _serverName;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _databaseName;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _useWindowsAuthentication;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _username;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _password;

        #endregion

		#region Properties

		/// <summary>
		/// Composed on every read: DatabaseName "Sales" and ServerName "DB1" give "Sales on DB1"; a
		/// null part formats as empty text, giving " on DB1".
		/// </summary>
		public string Name
		{
			get { return String.Format("{0} on {1}", DatabaseName, ServerName); }
		}

		/// <summary>
		/// Type of database
		/// </summary>
		public DatabaseType DatabaseType
		{
			get { return _databaseType; }
			set { _databaseType = value; }
		}

		/// <summary>
		/// Server name
		/// </summary>
		public string ServerName
		{
			get { return _serverName; }
			set { _serverName = value; }
		}

		/// <summary>
		/// Database name
		/// </summary>
		public string DatabaseName
		{
			get { return _databaseName; }
			set { _databaseName = value; }
		}

		/// <summary>
		/// Specifies if to use windows authentication
		/// </summary>
		public bool UseWindowsAuthentication
		{
			// When true, Username and Password are still stored, so whatever reads this entity
			// decides whether to use them.
			get { return _useWindowsAuthentication; }
			set { _useWindowsAuthentication = value; }
		}

		/// <summary>
		/// User name
		/// </summary>
		public string Username
		{
			get { return _username; }
			set { _username = value; }
		}

		/// <summary>
		/// Password
		/// </summary>
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		#endregion
	}
}
