using System;
using System.CodeDom.Compiler;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.250+ed8d12c13e.RR")]
internal readonly unsafe struct NativeHandle : IEquatable<NativeHandle>
{
    internal readonly void* Pointer;

    internal NativeHandle(void* pointer)
    {
        Pointer = pointer;
    }

    internal static NativeHandle CreateDefault() => default;

    internal bool IsNull() => Pointer == null;

    public static implicit operator void*(NativeHandle handle) => handle.Pointer;

    public static explicit operator NativeHandle(void* pointer) => new NativeHandle(pointer);

    public static bool operator ==(NativeHandle left, NativeHandle right) => left.Pointer == right.Pointer;

    public static bool operator !=(NativeHandle left, NativeHandle right) => !(left == right);

    public bool Equals(NativeHandle other) => Pointer == other.Pointer;

    public override bool Equals(object obj) => obj is NativeHandle other && Equals(other);

    public override int GetHashCode() => (int)Pointer;

    public override string ToString()
    {
        return StringLookup.ect(1614618753) + ((nuint)Pointer).ToString(StringLookup.ect(1614618782));
    }

    public static implicit operator nint(NativeHandle handle) => new IntPtr(handle.Pointer);

    public static explicit operator NativeHandle(nint value) => new NativeHandle(value.ToPointer());

    public static explicit operator NativeHandle(nuint value) => new NativeHandle(value.ToPointer());
}
