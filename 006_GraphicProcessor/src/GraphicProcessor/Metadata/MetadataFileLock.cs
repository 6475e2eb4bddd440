/*
 * Maps a file path to one of 256 shared lock objects, so paths that differ only in extension or
 * letter case get the same lock; unrelated paths may also share one.
 */
using System.IO;
using System.Linq;
namespace GraphicProcessor.Metadata;

public static class MetadataFileLock
{
    // Simple fixed-size lock pool to avoid pinning every filesystem entry in memory.
    private static readonly object[] metadataFileLocks = Enumerable.Range(0, 256)
        .Select(_ => new object())
        .ToArray();

    public static object Get(string path)
    {
        string normalized = Path.Combine(
            Path.GetDirectoryName(path) ?? string.Empty,
            Path.GetFileNameWithoutExtension(path))
            .ToLowerInvariant();

        // Masking with int.MaxValue clears the sign bit so the modulo is never negative; string
        // hash codes are randomized per process, so a path keeps its index only within one run.
        int idx = (normalized.GetHashCode() & int.MaxValue) % metadataFileLocks.Length;
        return metadataFileLocks[idx];
    }
}
