/*
 * Tree node of element kind for the LastImport collection. It passes tag, cast to Node_Base, to
 * its base as a one-item collection, and it shows the count by default.
 */
using GraphicProcessor;

namespace uCoreServices.TreeView
{
	public class TreeNode_LastImport : TreeNodeBase
	{
		bool showCountNumber;
		public bool ShowCountNumber
		{
			get
			{
				return showCountNumber;
			}
			set
			{
				showCountNumber = value;
			}
		}

		public TreeNode_LastImport( string name, object tag )
			:
			base( name, uTreeNodeKind.Element, CollectionType.LastImport, [(Node_Base)tag] )
		{
			showCountNumber = true;
		}
	}
}
