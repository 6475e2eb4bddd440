/*
 * Runs the migrator's private entry point through reflection on files in a fresh temp folder, then
 * checks its exit code and what it leaves on disk. RunMain is the only way in. TempCopies takes a
 * snapshot of matching files in the system temp folder before and after a run, so a test can tell
 * whether Main left a working copy behind.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Xunit;

namespace DatabaseMigrator.Tests
{
	// DatabaseMigrator is internal and Main private: both are reached by reflection.
	public class MainTests : IDisposable
	{
		private static readonly Assembly Program = Assembly.Load("DatabaseMigrator");

		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own empty folder.
		/// </summary>
		private readonly string dir = Directory.CreateTempSubdirectory("DatabaseMigratorTests-").FullName;

		public void Dispose()
		{
			// Pooled SQLite connections can keep files under dir open, and open files would make
			// the recursive delete fail.
			SqliteConnection.ClearAllPools();
			Directory.Delete(dir, true);
		}

		private static object RunMain(params string[] args)
		{
			MethodInfo main = Program.GetType("DatabaseMigrator").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			// The string array is wrapped in an object array so it binds to Main's single
			// parameter. Exceptions thrown by Main arrive wrapped in TargetInvocationException.
			return main.Invoke(null, new object[] { args });
		}

		// The temp copies Main makes: the temp folder, files named with the prefix the code uses.
		private static string[] TempCopies()
		{
			string prefix = (string)Program.GetType("StringLookup").GetMethod("bu").Invoke(null, new object[] { 1014889199 });
			string[] files = Directory.GetFiles(Path.GetTempPath(), prefix + "*");
			// The list is sorted ordinally so the before and after snapshots compare by content,
			// whatever order GetFiles returns.
			Array.Sort(files, StringComparer.Ordinal);
			return files;
		}

		[Fact]
		public void MissingSourceGives2()
		{
			Assert.Equal(2, RunMain(Path.Combine(dir, "missing.sdf"), Path.Combine(dir, "out.db")));
			Assert.False(File.Exists(Path.Combine(dir, "out.db")));
		}

		[Fact]
		public void ExistingOutputGives2AndIsLeftUntouched()
		{
			string source = Path.Combine(dir, "source.sdf");
			string output = Path.Combine(dir, "out.db");
			File.WriteAllBytes(source, new byte[] { 1, 2, 3 });
			byte[] kept = { 9, 8, 7, 6 };
			File.WriteAllBytes(output, kept);
			Assert.Equal(2, RunMain(source, output));
			Assert.Equal(kept, File.ReadAllBytes(output));
		}

		[Fact]
		public void ExistingSourceLeavesNoTempCopyAndNoOutput()
		{
			string source = Path.Combine(dir, "source.sdf");
			string output = Path.Combine(dir, "out.db");
			// Pooling is off so the file is closed when this block ends, before Main opens it.
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + source + ";Pooling=False"))
			{
				connection.Open();
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = "CREATE TABLE Photos (Id INTEGER, Name TEXT); INSERT INTO Photos VALUES (1, 'a')";
					command.ExecuteNonQuery();
				}
			}
			string[] before = TempCopies();
			// The code stays null when Main throws.
			int? code = null;
			try
			{
				code = (int)RunMain(source, output);
			}
			catch (TargetInvocationException)
			{
				// The temp name formats a GUID with a hidden string (digits here), which may throw.
			}
			if (code != null)
			{
				Assert.InRange(code.Value, 0, 1);
			}
			// A null code also passes this check, so after a throw or an exit code of 1 no output
			// file may remain.
			if (code != 0)
			{
				Assert.False(File.Exists(output));
			}
			Assert.Equal(before, TempCopies());
		}
	}
}
