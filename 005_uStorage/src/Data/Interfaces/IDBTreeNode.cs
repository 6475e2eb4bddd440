/*
 * Contract for a tree node that can list its child nodes and return the picture files it holds.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using static uStorage.DB;
using uCoreServices;
using uCoreServices.Interfaces;

namespace uStorage.Data.Interfaces {
    public interface IDBTreeNode {
        IEnumerable<IDBTreeNode> GetChildNodes();
        List<PictureFile> GetPictureFiles();
    }
}
