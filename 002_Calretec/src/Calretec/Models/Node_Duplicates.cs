/*
 * Tree node whose count is rebuilt on each read from the cached Duplicates total.
 */
using uCoreServices;
using uCoreServices.TreeView;
using static uStorage.DB;

namespace Calretec.Models;

public class Node_Duplicates : Node_Base
{
	public TreeNodeNumber ItemsCount => new TreeNodeNumber { Count = DBInstance.Executor.MediaTypesCache[CollectionType.Duplicates] };
}
