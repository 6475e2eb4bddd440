/*
 * A static constructor decides once whether the type named by PT.UseColoredForms resolves, and any
 * exception leaves native use off.
 */
using System;
using uStorage.Data.Keywords;
using uPhoto.RegistryLib;

static class FeatureDetector
{
    private static readonly bool _useNative;

    static FeatureDetector()
    {
        try
        {
            _useNative = Type.GetType(PT.UseColoredForms) != null;
        }
        catch
        {
            _useNative = false;
        }
    }
}
