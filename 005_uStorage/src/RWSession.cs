/*
 * Wraps a ReaderWriterLock so callers get shared read or exclusive write access, either directly
 * through BeginRead or BeginWrite followed by EndRW, or through a SingleSession whose Dispose
 * calls EndRW. A Mutex acts as a turnstile: a writer holds it while waiting for the writer lock,
 * and readers must pass through it first, so new readers queue behind a waiting writer.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace uStorage
{
    public class RWSession : IDisposable
    {
        Dictionary<int, int> sessionLogSimpl;
        Mutex moneMoreLocalMutex = new Mutex();
        ReaderWriterLock rwl_oLockObject = new ReaderWriterLock();

        /// <summary>
        /// Lock wait in milliseconds; ReaderWriterLock throws ApplicationException if the wait
        /// expires.
        /// </summary>
        int timeout = 1000000;
        enum SessionType { Read, Write };

        public RWSession()
        {
            sessionLogSimpl = new Dictionary<int, int>();
        }

        public SingleSession GetSingleReadSession()
        {
            // The lock is taken after the session object exists, so the returned session should
            // sit in a using block to pair the lock with EndRW.
            SingleSession temp = new SingleSession(this);
            BeginRead();
            return temp;   
        }

        public void BeginRead()
        {
            // Taking and at once releasing the mutex only waits out any writer currently inside
            // BeginWrite.
            moneMoreLocalMutex.WaitOne();
            moneMoreLocalMutex.ReleaseMutex();
            WriteDebugInfo("Read Locking", "Begin");            
            rwl_oLockObject.AcquireReaderLock(timeout);                        
            WriteDebugInfo("Read Locking", "End");
        }

        public SingleSession GetSingleWriteSession()
        {
            SingleSession temp = new SingleSession(this);
            BeginWrite();
            return temp;
        }

        public void BeginWrite()
        {
            moneMoreLocalMutex.WaitOne();
            WriteDebugInfo("Write Locking", "Begin");                                                            
            rwl_oLockObject.AcquireWriterLock(timeout);                
            WriteDebugInfo("Write Locking", "End");
            moneMoreLocalMutex.ReleaseMutex();
        }

        /// <summary>
        /// ReaderWriterLock ownership is per thread, so this must run on the locking thread; it
        /// releases one reader level, otherwise one writer level, otherwise nothing.
        /// </summary>
        public void EndRW()
        {
            if (rwl_oLockObject.IsReaderLockHeld)
            {
                rwl_oLockObject.ReleaseReaderLock();
                WriteDebugInfo("Reader", "UnLocking");
                return;
            }

            if (rwl_oLockObject.IsWriterLockHeld)
            {
                rwl_oLockObject.ReleaseWriterLock();
                WriteDebugInfo("Writer", "UnLocking");
                return;
            }

            WriteDebugInfo("Problem", "UnLocking");
        }



        int GetThreadID()
        {
             return System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        void WriteDebugInfo(string rw, string beginEnd)
        {
        }
    }

    public class SingleSession : IDisposable
    {
        RWSession session;
        public SingleSession(RWSession s)
	    {
            session = s;
	    }

        public void Dispose()
        {
            session.EndRW();
        }
    }
}
