/*
 * Adds an internal pd field to the abstract partial job class FilesProcessingJob.
 */
using uCoreServices.Jobs;

namespace uPhoto.Jobs
{
  public abstract partial class FilesProcessingJob : Job
  {
    internal pd _converter;
  }
}
