/*
 * Copies a SQL Server Compact database file to a temporary path and writes each of its tables into
 * a new SQLite file, printing a row count per table. Main checks the paths, copies the file, lists
 * and sorts the table names, then calls ExportTable once per table and once more for a fixed
 * query. ExportTable builds each SQLite table from the reader's column types via MapColumnType and
 * QuoteIdentifier, and passes every value through ConvertValue.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

internal static partial class DatabaseMigrator
{
	[Serializable]
	private sealed partial class DelegateCache
	{
		/// <summary>
		/// Single instance whose ParameterName method backs the cached selector.
		/// </summary>
		public static readonly DelegateCache Instance = new DelegateCache();

		/// <summary>
		/// Empty until the first ExportTable call fills it, then reused for every later table.
		/// </summary>
		public static Func<int, string> IndexSelector;
	}

	private static int Main(string[] args)
	{
		// The first argument is the source file, and without it a default under local application
		// data is used.
		string text = ((args.Length >= 1) ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringLookup.bu(1014889025)));
		string text2 = ((args.Length >= 2) ? args[1] : Path.Combine(Environment.CurrentDirectory, StringLookup.bu(1014888969)));
		// Exit code 2 covers both path checks, 1 means the migration failed and 0 means success.
		if (!File.Exists(text))
		{
			Console.Error.WriteLine(StringLookup.bu(1014888983) + text);
			return 2;
		}
		// An existing destination is refused rather than overwritten or appended to.
		if (File.Exists(text2))
		{
			Console.Error.WriteLine(StringLookup.bu(1014889016) + text2);
			return 2;
		}
		string text3 = Path.Combine(Path.GetTempPath(), StringLookup.bu(1014889199) + Guid.NewGuid().ToString(StringLookup.bu(1014889187)) + StringLookup.bu(1014889211));
		try
		{
			// FileShare.ReadWrite lets the copy be made while another process still has the source
			// open for writing, and SQL CE then works only on the temporary copy.
			using (FileStream source = new FileStream(text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				using (FileStream destination = new FileStream(text3, FileMode.CreateNew))
				{
					source.CopyTo(destination);
				}
			}
			using (SqlCeConnection sqlCeConnection = new SqlCeConnection(StringLookup.bu(1014889102) + text3))
			{
				using (SqliteConnection sqliteConnection = new SqliteConnection(StringLookup.bu(1014889102) + text2))
				{
					sqlCeConnection.Open();
					sqliteConnection.Open();
					List<string> list = new List<string>();
					using (SqlCeCommand sqlCeCommand = new SqlCeCommand(StringLookup.bu(1014889113), sqlCeConnection))
					{
						using (SqlCeDataReader sqlCeDataReader = sqlCeCommand.ExecuteReader())
						{
							while (sqlCeDataReader.Read())
							{
								list.Add(sqlCeDataReader.GetString(0));
							}
						}
					}
					// Ordinal, case-insensitive sorting fixes the export order and the console
					// output regardless of what order the query returns.
					list.Sort(StringComparer.OrdinalIgnoreCase);
					foreach (string item in list)
					{
						string arg = item;
						string text4 = StringLookup.bu(1014889323);
						int num = ExportTable(sqlCeConnection, sqliteConnection, StringLookup.bu(1014889340) + item + StringLookup.bu(1014889226), item);
						Console.WriteLine(arg + text4 + num + StringLookup.bu(1014889218));
					}
					ExportTable(sqlCeConnection, sqliteConnection, StringLookup.bu(1014889238), StringLookup.bu(1014889413));
				}
			}
			return 0;
		}
		catch (Exception value)
		{
			Console.Error.WriteLine(value);
			// Pooled SQLite connections can keep the destination file open, so they are released
			// before the partial output is deleted.
			Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
			try
			{
				File.Delete(text2);
			}
			catch
			{
			}
			return 1;
		}
		finally
		{
			try
			{
				// The temporary copy is removed on success and on failure, and any error from the
				// deletion is ignored.
				File.Delete(text3);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Returns the number of rows inserted. If any step throws, the transaction is disposed without
	/// Commit, so that table's creation and its inserts do not persist.
	/// </summary>
	private static int ExportTable(SqlCeConnection sqlCeConn, SqliteConnection sqliteConn, string sqlCeSql, string sqliteTable)
	{
		using (SqlCeCommand sqlCeCommand = new SqlCeCommand(sqlCeSql, sqlCeConn))
		{
			using (SqlCeDataReader sqlCeDataReader = sqlCeCommand.ExecuteReader())
			{
				int fieldCount = sqlCeDataReader.FieldCount;
				List<string> list = new List<string>();
				for (int i = 0; i < fieldCount; i++)
				{
					list.Add(QuoteIdentifier(sqlCeDataReader.GetName(i)) + StringLookup.bu(1014889428) + MapColumnType(sqlCeDataReader.GetFieldType(i)));
				}
				using (SqliteTransaction sqliteTransaction = sqliteConn.BeginTransaction())
				{
					using (SqliteCommand sqliteCommand = sqliteConn.CreateCommand())
					{
						using (SqliteCommand sqliteCommand2 = sqliteConn.CreateCommand())
						{
							sqliteCommand.Transaction = sqliteTransaction;
							sqliteCommand.CommandText = StringLookup.bu(1014889452) + QuoteIdentifier(sqliteTable) + StringLookup.bu(1014889464) + string.Join(StringLookup.bu(1014889457), list) + StringLookup.bu(1014889354);
							sqliteCommand.ExecuteNonQuery();
							sqliteCommand2.Transaction = sqliteTransaction;
							// The statement has one placeholder for each column index from 0 to
							// fieldCount - 1.
							sqliteCommand2.CommandText = StringLookup.bu(1014889346) + QuoteIdentifier(sqliteTable) + StringLookup.bu(1014889389) + string.Join(StringLookup.bu(1014889405), Enumerable.Select(Enumerable.Range(0, fieldCount), DelegateCache.IndexSelector ?? (DelegateCache.IndexSelector = new Func<int, string>(DelegateCache.Instance.ParameterName)))) + StringLookup.bu(1014889354);
							// The parameters are created once and only their values change per
							// row, so the same insert command is reused for every row.
							SqliteParameter[] array = new SqliteParameter[fieldCount];
							for (int i = 0; i < fieldCount; i++)
							{
								array[i] = sqliteCommand2.CreateParameter();
								array[i].ParameterName = StringLookup.bu(1014889032) + i;
								sqliteCommand2.Parameters.Add(array[i]);
							}
							int num = 0;
							while (sqlCeDataReader.Read())
							{
								for (int j = 0; j < fieldCount; j++)
								{
									array[j].Value = ConvertValue(sqlCeDataReader.GetValue(j));
								}
								sqliteCommand2.ExecuteNonQuery();
								num++;
							}
							sqliteTransaction.Commit();
							return num;
						}
					}
				}
			}
		}
	}

	private static object ConvertValue(object value)
	{
		// Both a null reference and DBNull become DBNull.Value.
		if (value == null || value is DBNull)
		{
			return DBNull.Value;
		}
		if (value is DateTime)
		{
			return ((DateTime)value).ToString(StringLookup.bu(1014889397), CultureInfo.InvariantCulture);
		}
		// Writing decimals as invariant text keeps their exact digits, for example 0.1m stays
		// "0.1".
		if (value is decimal)
		{
			return ((decimal)value).ToString(CultureInfo.InvariantCulture);
		}
		if (value is Guid)
		{
			return value.ToString();
		}
		return value;
	}

	private static string MapColumnType(Type type)
	{
		if (type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(byte) || type == typeof(bool))
		{
			return StringLookup.bu(1014888525);
		}
		if (type == typeof(double) || type == typeof(float))
		{
			return StringLookup.bu(1014888515);
		}
		if (type == typeof(byte[]))
		{
			return StringLookup.bu(1014888534);
		}
		// Strings, DateTime, decimal and Guid all reach this default, matching ConvertValue, which
		// turns the last three into text.
		return StringLookup.bu(1014888553);
	}

	private static string QuoteIdentifier(string name)
	{
		// Wraps the name in the same string on both sides and replaces that string wherever it
		// appears inside the name.
		return StringLookup.bu(1014888572) + name.Replace(StringLookup.bu(1014888572), StringLookup.bu(1014888564)) + StringLookup.bu(1014888572);
	}
}
