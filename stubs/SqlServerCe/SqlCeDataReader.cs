// Stand-in for System.Data.SqlServerCe (SQL Server Compact: not served by NuGet, Windows-only),
// handing on to Microsoft.Data.Sqlite. Only the members that 007_part/src/DatabaseMigrator.cs calls.
using System;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeDataReader : IDisposable
	{
		private readonly SqliteDataReader inner;

		internal SqlCeDataReader(SqliteDataReader inner)
		{
			this.inner = inner;
		}

		public int FieldCount
		{
			get { return inner.FieldCount; }
		}

		public bool Read()
		{
			return inner.Read();
		}

		public string GetName(int ordinal)
		{
			return inner.GetName(ordinal);
		}

		public Type GetFieldType(int ordinal)
		{
			return inner.GetFieldType(ordinal);
		}

		public string GetString(int ordinal)
		{
			return inner.GetString(ordinal);
		}

		public object GetValue(int ordinal)
		{
			return inner.GetValue(ordinal);
		}

		public void Dispose()
		{
			inner.Dispose();
		}
	}
}
