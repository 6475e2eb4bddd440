/*
 * Photos tree node reporting the executor's cached file count, rebuilt per read.
 */
using uCoreServices;
using uCoreServices.TreeView;
using static uStorage.DB;

namespace Calretec.Models;

public class Node_Photos : Node_Base
{
	public TreeNodeNumber ItemsCount => new TreeNodeNumber { Count = DBInstance.Executor.Cached_FilesCount };
}
