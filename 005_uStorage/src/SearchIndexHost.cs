using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text.Json;
using Cloud.Unum.USearch;
using ProtoBuf;

namespace uStorage;

/// <summary>
/// Stable holder for a native USearch index. Readers use Read() lease, writers use Write() lease.
/// Many readers can search concurrently, but an index
/// cannot be disposed or reassigned while any reader uses it.
/// </summary>
public sealed class SearchIndexHost
{
	/// <summary>
	/// The lock is static, so every host in the process shares one reader/writer lock.
	/// </summary>
	private static readonly ReaderWriterLockSlim SearchIndexLock = new();

	public SearchIndexHost(USearchIndex index)
	{
		Index = index;
	}

	public USearchIndex Index { get; private set; }

	public static Scope Read()
	{
		SearchIndexLock.EnterReadLock();
		return new Scope(write: false);
	}

	public static Scope Write()
	{
		SearchIndexLock.EnterWriteLock();
		return new Scope(write: true);
	}

	public static USearchIndex CreateEmpty()
	{
		// Every vector added must have 128 float values; with multi false a key holds at most one
		// vector.
		return new USearchIndex(
			metricKind: MetricKind.Cos,
			quantization: ScalarKind.Float32,
			dimensions: 128,
			connectivity: 16,
			expansionAdd: 128,
			expansionSearch: 64,
			multi: false);
	}

	public void Reset()
	{
		// The write lease waits for all readers to leave before the native index is disposed.
		using var _ = Write();
		Index.Dispose();
		Index = CreateEmpty();
	}

	internal void Save(Action ensureDiskWritesAllowed)
	{
		// Saving only reads the index, so searches may run meanwhile; the commit happens outside
		// the lease so it does not block writers.
		using (Read())
		{
			ensureDiskWritesAllowed();
			Index.Save(DbStorage.IndexTempFile);
		}

		// The check is repeated because disk writes may be forbidden while the temp file was
		// written.
		ensureDiskWritesAllowed();
		DbStorage.CommitIndex();
	}

	/// <summary>
	/// Dispose must run once per lease; a default Scope releases a read lock it never took.
	/// </summary>
	public readonly struct Scope : IDisposable
	{
		private readonly bool _write;

		internal Scope(bool write)
		{
			_write = write;
		}

		public void Dispose()
		{
			if (_write)
				SearchIndexLock.ExitWriteLock();
			else
				SearchIndexLock.ExitReadLock();
		}
	}
}
