// Stand-in for System.Data.SqlServerCe (SQL Server Compact: not served by NuGet, Windows-only),
// handing on to Microsoft.Data.Sqlite. Only the members that 007_part/src/DatabaseMigrator.cs calls.
using System;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeConnection : IDisposable
	{
		internal readonly SqliteConnection Inner;

		public SqlCeConnection(string connectionString)
		{
			// The connection string is handed on as given.
			Inner = new SqliteConnection(connectionString);
		}

		public void Open()
		{
			Inner.Open();
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}
}
