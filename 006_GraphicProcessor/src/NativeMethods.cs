/*
 * Binds the OpenMP max-thread query exported by raw_r.dll, using Cdecl.
 */
using System.Runtime.InteropServices;

internal static class NativeMethods
{
    [DllImport("raw_r.dll", EntryPoint = "omp_get_max_threads", CallingConvention = CallingConvention.Cdecl)]
    public static extern int OmpGetMaxThreads();
}
