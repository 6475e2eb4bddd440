// Stand-in for System.Data.SqlServerCe (SQL Server Compact: not served by NuGet, Windows-only),
// handing on to Microsoft.Data.Sqlite. Only the members that 007_part/src/DatabaseMigrator.cs calls.
using System;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeCommand : IDisposable
	{
		private readonly SqliteCommand inner;

		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			inner = connection.Inner.CreateCommand();
			inner.CommandText = commandText;
		}

		public SqlCeDataReader ExecuteReader()
		{
			return new SqlCeDataReader(inner.ExecuteReader());
		}

		public void Dispose()
		{
			inner.Dispose();
		}
	}
}
