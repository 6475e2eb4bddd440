/*
 * Holds one GUI state snapshot: selected object, command, tree node and a view-shift flag. Gigant
 * pushes a new one only when SelectedObject or Cmd differs from the current top.
 */
using uCoreServices.TreeView;

namespace uCoreServices
{
    /// <summary>
    /// For managing GUI states
    /// </summary>
    public class uState
    {
        #region Fields

        public object SelectedObject;
        /// <summary>
        /// Constructors that omit cmd leave it as ShowAllEvents, the enum's zero value.
        /// </summary>
        public uCommands Cmd;
        public ITreeNode TreeNode;
        public bool PreserveViewshift = false;
        #endregion Fields

        #region Constructor
        public uState()
        {

        }

        public uState(object selectedObject)
        {
            this.SelectedObject = selectedObject;
        }

        public uState(object selectedObject, uCommands cmd)
        {
            this.SelectedObject = selectedObject;
            this.Cmd = cmd;
        }

        public uState(object selectedObject, uCommands cmd, ITreeNode treenode)
        {
            this.SelectedObject = selectedObject;
            this.Cmd = cmd;
            this.TreeNode = treenode;
        }
        #endregion Constructor

    }

    public enum uCommands
    {
        ShowAllEvents,
        SelectEvent
    }
}
