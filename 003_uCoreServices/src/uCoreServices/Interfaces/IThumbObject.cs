/*
 * Anything shown as a thumbnail, which gives an image URL, name, effect kind, description, id and
 * sort date.
 */
using System;
using uCoreServices.Enumerations;

namespace uCoreServices.Interfaces
{
    public interface IThumbObject
    {
        string ThumbnailUrl { get; }
        string GetName();
        SpecialEffect GetEffectType();
        string GetDescription();
        int ObjID { get; }
        DateTime SortDate { get; }
    }
}
