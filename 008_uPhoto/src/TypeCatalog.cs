/*
 * Static handles for commonly compared System types, the assembly that holds this class, and a
 * table that gives an integer code to each primitive type plus object and string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class TypeCatalog
{
    private static class TypeCodeMap
    {
        /// <summary>
        /// The codes are not in type order, so look them up instead of computing them. The indexer
        /// throws KeyNotFoundException for a type that is not listed, such as decimal.
        /// </summary>
        public static readonly Dictionary<Type, int> TypeCodes = new Dictionary<Type, int> { 
            { typeof(object), 7 }, 
            { typeof(byte), 12 }, 
            { typeof(sbyte), 17 }, 
            { typeof(short), 26 }, 
            { typeof(int), 1 }, 
            { typeof(long), 13 }, 
            { typeof(ushort), 16 }, 
            { typeof(uint), 3 }, 
            { typeof(ulong), 14 }, 
            { typeof(nint), 0 }, 
            { typeof(nuint), 20 }, 
            { typeof(float), 22 }, 
            { typeof(double), 8 }, 
            { typeof(bool), 15 }, 
            { typeof(char), 6 }, 
            { typeof(string), 10 }
        };
    }

    public static readonly Type ObjectType = typeof(object);

    public static readonly Type ValueTypeType = typeof(ValueType);

    public static readonly Type EnumType = typeof(Enum);

    /// <summary>
    /// Holds the open generic definition, so compare it with GetGenericTypeDefinition() of a
    /// constructed type.
    /// </summary>
    public static readonly Type NullableType = typeof(Nullable<>);

    public static readonly Type VoidType = typeof(void);

    public static readonly Assembly CatalogAssembly = typeof(TypeCatalog).Assembly;
}
