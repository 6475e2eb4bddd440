/*
 * By-days node showing the same cached file count as the Photos node.
 */
using uCoreServices;
using static uStorage.DB;

namespace Calretec.Models;

public class Node_Photos_ByDays : Node_FilesBase
{
	public TreeNodeNumber ItemsCount => new TreeNodeNumber { Count = DBInstance.Executor.Cached_FilesCount };
}
