using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace uStorage.Legacy.uStorage1.Reading;

public sealed partial class LegacyInstanceReader
{
    /// <summary>
    /// The object a class record stands for, built as the framework builds it: without running a
    /// constructor, then filled member by member. A record read before (a shared or cyclic
    /// reference) gives the same object. A type the old model does not have, or a member it does
    /// not have, is skipped with a warning.
    /// </summary>
    private object ReadClass(NrbfClass record)
    {
        if (_built.TryGetValue(record.Id, out object done))
            return done;

        Type type = ResolveType(NrbfTypeName.Parse(record.TypeName));
        if (type is null)
        {
            Warn($"The type {record.TypeName} is not in the old library model: its objects are skipped.");
            return null;
        }

        if (type.IsGenericType)
            return ReadGeneric(record, type);

        object result = RuntimeHelpers.GetUninitializedObject(type);
        // Registered before its members are read, so a member that refers back to this record
        // resolves to this same object.
        _built[record.Id] = result;

        var used = new HashSet<MemberInfo>();
        foreach (var member in record.Members)
        {
            MemberInfo target = FindMember(type, member.Key, used);
            if (target is null)
            {
                Warn($"The member {type.Name}.{member.Key} is not in the old library model: it is skipped.");
                continue;
            }

            try
            {
                SetMember(target, result, ConvertValue(member.Value, MemberType(target)));
            }
            catch (Exception e) when (e is ArgumentException or InvalidCastException or FormatException or OverflowException)
            {
                Warn($"The member {type.Name}.{target.Name} could not be read: {e.Message}");
            }
        }
        return result;
    }
}
