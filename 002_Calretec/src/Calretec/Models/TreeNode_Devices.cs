using System.Collections.Generic;
using uCoreServices.TreeView;

namespace Calretec.Models;

public class TreeNode_Devices : TreeNodeBase
{
	public object DrivesManager;

	/// <summary>
	/// DrivesManager must hold a Calretec.UI.DrivesManager, or the cast throws
	/// InvalidCastException.
	/// </summary>
	public override List<ITreeNode> GetNodes() => ((Calretec.UI.DrivesManager)DrivesManager).GetNodes();
}
