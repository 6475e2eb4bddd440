using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System;
using Microsoft.Data.Sqlite;
using uCoreServices.Logger;

namespace Calretec.BusinessLogic;

/// <summary>
/// Handle to a Windows Live Photo Gallery library found on this machine: the path of its
/// database and the list of files it holds. Obtained from <see cref="Load"/>, which reads the
/// list from a decrypted temporary copy of the database.
/// </summary>
public sealed class WlpgDatabase
{
	/// <summary>
	/// Searched in this order, every file name under one folder before the next folder. The first
	/// file that exists wins.
	/// </summary>
	private static readonly string[] WlpgSubdirs = [@"Microsoft\Windows Live", @"Microsoft\Windows Live Photo Gallery"];
	private static readonly string[] DatabaseFileNames = ["MediaDb.v3.mdb", "MediaDb.mdb", StringDecoder.abk(-1501271888)];

	public string DatabasePath { get; private init; }

	public IReadOnlyList<string> Files { get; private set; }

	/// <summary>True if a Live Photo Gallery library is present on this machine.</summary>
	public static bool Exists() => FindPath() != null;

	/// <summary>Locate the library's database file, or null if none is present.</summary>
	public static string FindPath()
	{
		var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		foreach (var subdir in WlpgSubdirs)
			foreach (var dbName in DatabaseFileNames)
			{
				// For example: LocalAppData\Database\Microsoft\Windows Live\MediaDb.v3.mdb.
				var candidate = Path.Combine(localAppData, "Database", subdir, dbName);
				if (File.Exists(candidate))
					return candidate;
			}
		return null;
	}

	/// <summary>
	/// Decrypt a copy of the library's database and read its file list, returning a handle to
	/// it (or null if no library is present). Runs the external decrypt tool synchronously -
	/// call this off the UI thread.
	/// </summary>
	public static WlpgDatabase Load(CancellationToken cancellationToken = default)
	{
		var source = FindPath();
		if (source == null)
			return null;

		var decryptTool = Path.Combine(AppContext.BaseDirectory, "Migration", "DecryptTool.exe");
		if (!File.Exists(decryptTool))
			throw new FileNotFoundException("Decrypt tool not found - the Live Photo Gallery tooling wasn't deployed.", decryptTool);

		// A fresh name on each call keeps concurrent loads apart. The finally block deletes it
		// whether reading succeeds or throws.
		var tempDecrypted = Path.Combine(Path.GetTempPath(), $"calretec-wlpg-{Guid.NewGuid():N}.db");
		try
		{
			RunDecryptTool(decryptTool, source, tempDecrypted, cancellationToken);
			var handle = new WlpgDatabase { DatabasePath = source, Files = ReadFileList(tempDecrypted) };
			return handle;
		}
		finally
		{
			// Release pooled connections to the decrypted copy so it can be deleted.
			SqliteConnection.ClearAllPools();
			// Only IOException is ignored. A copy that is still locked stays in the temp folder
			// rather than replacing the load's own result or exception.
			try { File.Delete(tempDecrypted); } catch (IOException) { }
		}
	}

	/// <summary>
	/// Runs DecryptTool.exe on <paramref name="source"/>, writing the decrypted copy to
	/// <paramref name="destination"/>; the tool is killed when the caller cancels or when
	/// <see cref="DecryptTimeout"/> passes.
	/// </summary>
	private static void RunDecryptTool(string tool, string source, string destination, CancellationToken cancellationToken)
	{
		var startInfo = new ProcessStartInfo(tool)
		{
			UseShellExecute = false,
			CreateNoWindow = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		// ArgumentList quotes each path separately, so paths containing spaces reach the tool
		// intact.
		startInfo.ArgumentList.Add(source);
		startInfo.ArgumentList.Add(destination);
		var process = Process.Start(startInfo) ?? throw new InvalidOperationException("Couldn't launch " + tool);
		using var _ = process;

		// Drain both streams concurrently - reading only one synchronously risks deadlocking
		// the tool if it fills the other's pipe buffer first.
		var stdoutTask = process.StandardOutput.ReadToEndAsync();
		var stderrTask = process.StandardError.ReadToEndAsync();

		// Cancel as soon as the caller stops us.
		using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
		// One token covers both the caller's cancellation and the timeout. Either one stops the
		// wait.
		cts.CancelAfter(DecryptTimeout);
		try
		{
			process.WaitForExitAsync(cts.Token).GetAwaiter().GetResult();
		}
		catch (OperationCanceledException)
		{
			// Kills the whole process tree. If the tool exited between the wait and the kill, the
			// InvalidOperationException is ignored.
			try { process.Kill(entireProcessTree: true); } catch (InvalidOperationException) { /* already gone */ }
			// A caller's cancel surfaces as OperationCanceledException. Only the timeout becomes a
			// TimeoutException.
			cancellationToken.ThrowIfCancellationRequested();
			throw new TimeoutException($"Decrypting the Live Photo Gallery database didn't finish after {DecryptTimeout}");
		}

		// Stderr is only waited on and reported when the exit code is non-zero.
		if (process.ExitCode != 0)
			throw new InvalidOperationException($"Decrypting the Live Photo Gallery database failed (exit code {process.ExitCode}): {stderrTask.GetAwaiter().GetResult()}");

		// On success the tool's output goes to the log, one sentence per line.
		Logger.Append("[WLPG] " + stdoutTask.GetAwaiter().GetResult().Replace(". ", "\n"));
	}

	/// <summary>Reads the file list from the decrypted copy of the database, opened read-only.</summary>
	private static List<string> ReadFileList(string databasePath)
	{
		var files = new List<string>();
		// Opened read-only so the temporary copy is never written to.
		using var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = databasePath, Mode = SqliteOpenMode.ReadOnly }.ToString());
		connection.Open();
		using var command = connection.CreateCommand();
		command.CommandText = FileListQuery;
		using var reader = command.ExecuteReader();
		while (reader.Read())
		{
			// A row with null in any of the first three columns is dropped, not reported.
			if (reader.IsDBNull(0) || reader.IsDBNull(1) || reader.IsDBNull(2))
				continue;
			int root = reader.GetInt32(0);
			// Only codes 65..90 are kept. For example, 67 with folder "\Pictures" gives
			// "C:\Pictures" combined with the name.
			if (root >= 'A' && root <= 'Z')
				files.Add(Path.Combine((char)root + ":" + reader.GetString(1), reader.GetString(2)));
		}

		return files;
	}

	/// <summary>How long the decrypt tool may run before it is treated as stalled.</summary>
	private static readonly TimeSpan DecryptTimeout = TimeSpan.FromSeconds(30);

	/// <summary>
	/// The file-list query: each row gives the file's root drive letter as a character code
	/// (A..Z -> 65..90), then the folder and the file name.
	/// </summary>
	private const string FileListQuery = """
		SELECT m.root, m.relative_path, m.uChange_Num, m.psz_SHA1
		FROM MIMediaIdentity m
		JOIN MLRootScheme r ON r.iid_MIMediaIdentity = m.iid_MIMediaIdentity
		WHERE r.str_Attribute = 'img_name'
		  AND EXISTS (SELECT 1 FROM MLRootScheme r2 WHERE r2.iid_MIMediaIdentity = m.iid_MIMediaIdentity AND r2.str_Attribute = 'img_size')
		  AND EXISTS (SELECT 1 FROM MLRootScheme r3 WHERE r3.iid_MIMediaIdentity = m.iid_MIMediaIdentity AND r3.str_Attribute = 'img_modified')
		""";
}
