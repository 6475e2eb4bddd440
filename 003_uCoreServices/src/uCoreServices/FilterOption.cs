using System;

namespace uCoreServices
{
    /// <summary>
    /// Values are single bits so options combine; for example Photos | RAW is 36. New members need
    /// the next unused power of two.
    /// </summary>
    [Flags]
    public enum FilterOption
    {
        None = 0,

        FiveStars = 1,
        Edited = 2,
        
        Photos = 4,
        Videos = 8,
        
        BasicFormats = 16,
        RAW = 32,
        Heic = 64,

        // The duplicates sorting bar's view options (ucSortingBar): only the selected items, or the
        // groups collapsed.
        Selection = 128,
        Collapsed = 256,
    }
}
