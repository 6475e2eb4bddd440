/*
 * Caches one shared zero-length array for each element type T.
 */
using System;

internal static class EmptyArrayHolder<T>
{
	public static readonly T[] Empty = Array.Empty<T>();
}
