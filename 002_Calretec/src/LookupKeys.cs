/*
 * Holds eight string keys. Each is produced once by StringDecoder.Decode from its own integer
 * argument when the class's static fields are initialized. Because the keys are static, readers
 * get the same string objects every time and never need an instance of the class.
 */
using System.CodeDom.Compiler;
using System.Linq.Expressions;

internal sealed class LookupKeys
{
    internal static readonly string LookupKey1 = StringDecoder.Decode(-1501273057);

    internal static readonly string LookupKey2 = StringDecoder.Decode(-1501273034);

    internal static readonly string LookupKey3 = StringDecoder.Decode(-1501272099);

    internal static readonly string LookupKey4 = StringDecoder.Decode(-1501272076);

    internal static readonly string LookupKey5 = StringDecoder.Decode(-1501272149);

    internal static readonly string LookupKey6 = StringDecoder.Decode(-1501272295);

    internal static readonly string LookupKey7 = StringDecoder.Decode(-1501272264);

    internal static readonly string LookupKey8 = StringDecoder.Decode(-1501272329);
}
