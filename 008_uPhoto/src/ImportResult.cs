/*
 * Immutable import outcome made of an OperationResult status and an optional message, with shared
 * instances for plain success and cancellation. Equality is by value. Two results match when hlo,
 * the status and the message all match, and the == and != operators and GetHashCode use the same
 * fields. Equal results therefore hash alike and can serve as dictionary keys.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ImportResult : IEquatable<ImportResult>
{
    private readonly OperationResult status;

    private readonly string message;

    internal static readonly ImportResult SuccessResult = new ImportResult(OperationResult.Success, null);

    internal static readonly ImportResult CancelledResult = new ImportResult(OperationResult.Cancelled, null);

    public ImportResult(OperationResult status, string message = null)
    {
        this.status = status;
        this.message = message;
    }

    /// <summary>
    /// Copies both fields from an existing result, giving an equal instance.
    /// </summary>
    protected ImportResult(ImportResult original)
    {
        status = original.status;
        message = original.message;
    }

    public override string ToString()
    {
        // Builds the text from two looked-up strings, adds a space only when the helper call
        // returns true, and always ends with a closing brace.
        System.Text.StringBuilder text = new System.Text.StringBuilder(StringLookup.ect(1614650366));
        text.Append(StringLookup.ect(1614653413));
        if (__nfb49b901b9e54e0205c795d2(text))
        {
            text.Append(' ');
        }
        text.Append('}');
        return text.ToString();
    }

    public static bool operator !=(ImportResult left, ImportResult right)
    {
        bool result = default(bool);
        result = !(left == right);
        return result;
    }

    public static bool operator ==(ImportResult left, ImportResult right)
    {
        // The reference check returns true when both sides are null or both are the same instance.
        if ((object)left == right)
        {
            return true;
        }
        // Only left is null at this point, because the references differed, so the two cannot be
        // equal.
        if ((object)left == null)
        {
            return false;
        }
        return left.Equals(right);
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running hash by -1521134295 and adds the next field's hash.
        // Overflow wraps in C#'s default unchecked context. A null message hashes through the
        // default comparer, which is why null is handled.
        int num = EqualityComparer<Type>.Default.GetHashCode(hlo) * -1521134295;
        return ((num + EqualityComparer<OperationResult>.Default.GetHashCode(status)) * -1521134295) +
    EqualityComparer<string>.Default.GetHashCode(message);
    }

    public override bool Equals(object obj)
    {
        // The as cast gives null for objects of other types, and the typed Equals treats null as
        // not equal.
        return Equals(obj as ImportResult);
    }

    public bool Equals(ImportResult other)
    {
        if ((object)this == other)
        {
            return true;
        }
        if ((object)other == null)
        {
            return false;
        }
        if (hlo == other.hlo && EqualityComparer<OperationResult>.Default.Equals(status, other.status))
        {
            return EqualityComparer<string>.Default.Equals(message, other.message);
        }
        return false;
    }
}
