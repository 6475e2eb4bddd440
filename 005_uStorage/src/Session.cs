using System;
using System.Threading;
using System.Text.Json;

namespace uStorage;

/// <summary>
/// Id holds the managed thread id that session constructors treat as the UI thread; at 0 no thread
/// matches, since managed ids start at 1.
/// </summary>
public static class UIThreadWatcher
{
	public static int Id { get; set; } = 0;
}

public class DBSessionRead : IDisposable
{
	private readonly ReaderWriterLockSlim _lock;
	
	/// <summary>A read session on the open library (DB.DBInstance).</summary>
	public DBSessionRead() : this(DB.DBInstance)
	{
	}

	public DBSessionRead(DB db)
	{
		_lock = db.Lock;
		// UI thread: poll with try-enter instead of blocking on the lock
		if (Thread.CurrentThread.ManagedThreadId == UIThreadWatcher.Id)
		{
			while (!_lock.TryEnterReadLock(0))
			{
				Thread.Sleep(1);
			}
		}
		else
		{
			_lock.EnterReadLock();
		}
		// Held is changed without a lock or Interlocked, so it is exact only while these sessions
		// run on one thread.
		DBSessionState.Held++;
	}
	public void Dispose()
	{
		_lock.ExitReadLock();
		DBSessionState.Held--;
	}


	public static void Run(DB db, Action a)
	{
		using (new DBSessionRead(db))
		{
			a();
		}
	}

}

public class DBSessionWrite : IDisposable
{

	// Monotonically increasing counter, bumped when each write session ends.
	internal static long Version = 0;
	private readonly ReaderWriterLockSlim _lock;

	public DBSessionWrite(DB db)
	{
		_lock = db.Lock;
		// UI thread: poll with try-enter instead of blocking on the lock
		if (Thread.CurrentThread.ManagedThreadId == UIThreadWatcher.Id)
		{
			while (!_lock.TryEnterWriteLock(0))
			{
				Thread.Sleep(1);
			}
		}
		else
		{
			_lock.EnterWriteLock();
		}
		DBSessionState.Held++;
	}
	public void Dispose()
	{
		// The version is bumped while the write lock is still held, so a reader entering
		// afterwards sees the new value.
		Interlocked.Increment(ref Version);
		_lock.ExitWriteLock();
		DBSessionState.Held--;
	}


	public static void Run(DB db, Action a)
	{
		using (new DBSessionWrite(db))
		{
			a();
		}
	}

}
