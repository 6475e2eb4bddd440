/*
 * Record that carries a list of picture files. It stores the list reference as given, so later
 * changes to that list show through the record.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using uStorage.Data;
using System.Collections.Generic;

namespace Calretec.BusinessLogic
{
    public record MapWpfShowPhotosCluster( List<PictureFile> files);
}
