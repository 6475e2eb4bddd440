/*
 * Message record holding a single tree node reference.
 */
namespace Calretec.BusinessLogic
{
    public record NavigationBarButtonTextChanged(uCoreServices.TreeView.Node_Base node);
}
