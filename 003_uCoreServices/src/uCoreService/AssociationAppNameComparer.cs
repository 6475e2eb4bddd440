/*
 * Treats two association descriptors as equal when their AppName strings match. Hashing uses the
 * same name, so sets and Distinct keep one entry per application.
 */
using System.Collections.Generic;
using static Calretec.Platform.Win.FileAssociations;

namespace uCoreService;

internal sealed class AssociationAppNameComparer : EqualityComparer<AssociationDescriptor>
{
    public override int GetHashCode(AssociationDescriptor descriptor)
    {
        return descriptor.AppName.GetHashCode();
    }

    public override bool Equals(AssociationDescriptor first, AssociationDescriptor second)
    {
        return first.AppName.Equals(second.AppName);
    }
}
