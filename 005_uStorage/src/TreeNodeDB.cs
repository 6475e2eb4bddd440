/*
 * Defines navigation tree nodes. TreeNodeDB stores a node's name, kind, collection type, children
 * and attached object and exposes them through getters. VirtualFolderNode adds a parent, dates and
 * a path, and also serves as a thumbnail object.
 */
using System;
using System.Collections.Generic;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uStorage.Data;

namespace uStorage
{
    public class TreeNodeDB
    {
        public string Name;
        public uTreeNodeKind NodeKind;
        public CollectionType CollectionType;
        public List<ITreeNode> Nodes;
        public object Object;
        public string Tag;
        public bool Customizable;

        public string GetName()
        {
            return Name;
        }

        public uTreeNodeKind GetNodeKind()
        {
            return NodeKind;
        }

        public CollectionType GetCollectionType()
        {
            return CollectionType;
        }

        public List<ITreeNode> GetNodes()
        {
            return Nodes;
        }

        public object GetObject()
        {
            return Object;
        }
    }

    public class VirtualFolderNode : TreeNodeDB, ITreeNode, IThumbObject
    {
        public VirtualFolderNode Parent;
        public DateTime DateCreated;
        public DateTime DateChanged;
        public FirstPath FirstPath;

        /// <summary>
        /// Gathers the FirstPath attached to this node and to every descendant, depth first. Nodes
        /// must not be null, and each child in it must be a VirtualFolderNode.
        /// </summary>
        public List<FirstPath> GetNestedPaths()
        {
            List<FirstPath> l = [];

            if(Object is FirstPath p) l.Add(p);

            Nodes.ForEach(x => l.AddRange((x as VirtualFolderNode).GetNestedPaths()));

            return l;
        }

        public uCoreServices.Enumerations.SpecialEffect GetEffectType()
            => uCoreServices.Enumerations.SpecialEffect.Folder;

        /// <summary>
        /// A virtual folder has no description, thumbnail URL, object id or sort date, so these
        /// return null, null, 0 and DateTime.MinValue.
        /// </summary>
        public string GetDescription() => null;
        public string ThumbnailUrl => null;
        public int ObjID => 0;
        public DateTime SortDate => DateTime.MinValue;
    }
}
