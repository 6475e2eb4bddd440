/*
 * Read-only job progress view: total size, progress so far, and name.
 */
using System;

namespace uCoreServices.Jobs
{
    public interface IJobStatus
    {
        int JobSize { get;  }
        int JobProgress { get; }
        String Name { get;  }
    }

}
