using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace uCoreServices.MemoryManager
{
    /// <summary>
    /// Unmanaged memory for rasters and native buffers. Each block is freed with the size and tag
    /// it was allocated with; the bytes held are counted per tag.
    /// </summary>
    public static class MManager
    {
        private static readonly ConcurrentDictionary<string, long> allocated = new ConcurrentDictionary<string, long>();

        public static nint Alloc(int size, string tag)
        {
            nint ptr = Marshal.AllocHGlobal(size);
            GC.AddMemoryPressure(size);
            allocated.AddOrUpdate(tag ?? string.Empty, size, (_, held) => held + size);
            return ptr;
        }

        public static void Free(nint ptr, int size, string tag)
        {
            Marshal.FreeHGlobal(ptr);
            GC.RemoveMemoryPressure(size);
            allocated.AddOrUpdate(tag ?? string.Empty, 0, (_, held) => held - size);
        }

        /// <summary>
        /// Called on shutdown: collects the rasters nobody disposed, so their finalizers free
        /// their blocks.
        /// </summary>
        public static void ReleaseResources()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
