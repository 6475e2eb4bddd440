/*
 * Record wrapping a list of picture files; the record holds the list by reference, so the list
 * itself stays mutable.
 */
using System.Collections.Generic;

namespace Calretec.BusinessLogic
{
    public record MapShowPhotosCluster(List<uStorage.Data.PictureFile> files);
}
