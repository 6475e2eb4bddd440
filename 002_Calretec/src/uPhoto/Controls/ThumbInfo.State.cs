/*
 * Records the ConvertList counters as Sentry scope extras and frees a GLImage through a cached
 * delegate.
 */
namespace uPhoto.Controls
{
    using GLGDIPlus;
    using Sentry;

    public partial class ThumbInfo
    {
        private sealed partial class ConvertListState
        {
            /// <summary>
            /// Adds the two counts of the ConvertList report to the Sentry scope.
            /// </summary>
            public void ConfigureScope(Scope scope)
            {
                // nameof makes the field names the extra keys, so renaming a field renames its key
                // in reports.
                scope.SetExtra(nameof(nullCount), nullCount);
                scope.SetExtra(nameof(noDbObjectCount), noDbObjectCount);
            }
        }
    }

    public partial class TextureCache
    {
        private sealed partial class DisposeDelegateCache
        {
            public void FreeImage(GLImage image)
            {
                image.Free();
            }
        }
    }
}
