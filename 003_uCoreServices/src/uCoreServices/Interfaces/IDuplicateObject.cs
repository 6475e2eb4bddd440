/*
 * An object that hands out the picture files it covers.
 */
using System.Collections.Generic;

namespace uCoreServices.Interfaces
{
    public interface IDuplicateObject
    {
        List<IPictureFile> GetFiles();
    }
}
