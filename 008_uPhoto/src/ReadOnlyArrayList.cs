/*
 * Wraps an array as a fixed-size, read-only list behind both generic and non-generic collection
 * interfaces. Every member is an explicit interface implementation, so callers must reach it
 * through an interface reference. Reads, counts, lookups, copying and enumeration forward to the
 * wrapped array. Every member that would add, insert, remove, clear or assign throws
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ReadOnlyArrayList<T0> : IReadOnlyList<T0>, ICollection, IReadOnlyCollection<T0>, IEnumerable, IList, ICollection<T0>, IEnumerable<T0>, IList<T0>
{
    private readonly T0[] items;
    /// <summary>
    /// Stores the caller's array itself, so later writes to that array show through this list. A
    /// null array is accepted here, but members then fail when they touch it.
    /// </summary>
    public ReadOnlyArrayList(T0[] e)
    {
        items = e;
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return ((IEnumerable)items).GetEnumerator();
    }
    int ICollection.Count => items.Length;
    bool ICollection.IsSynchronized => false;
    /// <summary>
    /// Returns the wrapper itself as the lock object. IsSynchronized is false, so callers that
    /// share it across threads must lock on it themselves.
    /// </summary>
    object ICollection.SyncRoot
    {
        get
        {
            return this;
        }
    }
    void ICollection.CopyTo(Array array, int index)
    {
        ((ICollection)items).CopyTo(array, index);
    }
    /// <summary>
    /// The getter boxes value-type elements to object, and an out-of-range index throws from the
    /// array access.
    /// </summary>
    object IList.this[int index]
    {
        get => items[index];
        set => throw new NotSupportedException();
    }
    bool IList.IsFixedSize => true;
    bool IList.IsReadOnly => true;
    int IList.Add(object? value)
    {
        throw new NotSupportedException();
    }
    void IList.Clear()
    {
        throw new NotSupportedException();
    }
    bool IList.Contains(object? value)
    {
        return ((IList)items).Contains(value);
    }
    int IList.IndexOf(object? value)
    {
        return ((IList)items).IndexOf(value);
    }
    void IList.Insert(int index, object? value)
    {
        throw new NotSupportedException();
    }
    void IList.Remove(object? value)
    {
        throw new NotSupportedException();
    }
    void IList.RemoveAt(int index)
    {
        throw new NotSupportedException();
    }
    IEnumerator<T0> IEnumerable<T0>.GetEnumerator()
    {
        return ((IEnumerable<T0>)items).GetEnumerator();
    }
    int IReadOnlyCollection<T0>.Count => items.Length;
    T0 IReadOnlyList<T0>.this[int index] => items[index];
    int ICollection<T0>.Count => items.Length;
    bool ICollection<T0>.IsReadOnly => true;
    void ICollection<T0>.Add(T0 item)
    {
        throw new NotSupportedException();
    }
    void ICollection<T0>.Clear()
    {
        throw new NotSupportedException();
    }
    /// <summary>
    /// Uses the array's own lookup with default equality, so Contains and IndexOf agree on which
    /// elements match.
    /// </summary>
    bool ICollection<T0>.Contains(T0 item)
    {
        return ((ICollection<T0>)items).Contains(item);
    }
    /// <summary>
    /// Copies every element. The target needs room for all of them from arrayIndex on, or the
    /// array's CopyTo throws.
    /// </summary>
    void ICollection<T0>.CopyTo(T0[] array, int arrayIndex)
    {
        ((ICollection<T0>)items).CopyTo(array, arrayIndex);
    }
    bool ICollection<T0>.Remove(T0 item)
    {
        throw new NotSupportedException();
    }
    T0 IList<T0>.this[int index]
    {
        get => items[index];
        set => throw new NotSupportedException();
    }
    int IList<T0>.IndexOf(T0 item)
    {
        return ((IList<T0>)items).IndexOf(item);
    }
    void IList<T0>.Insert(int index, T0 item)
    {
        throw new NotSupportedException();
    }
    void IList<T0>.RemoveAt(int index)
    {
        throw new NotSupportedException();
    }
}
