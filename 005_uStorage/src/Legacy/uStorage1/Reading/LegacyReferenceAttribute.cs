using System;

namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// A member, or the whole class, the old library holds as a reference: it is read as a reference record instead of a complete object.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
public sealed class LegacyReferenceAttribute : Attribute { }
