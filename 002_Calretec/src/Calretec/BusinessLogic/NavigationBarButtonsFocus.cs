/*
 * Holds only a nullable selected node, and two instances are equal when their nodes are equal.
 */
using uCoreServices.TreeView;

namespace Calretec.BusinessLogic;

public record NavigationBarButtonsFocus(Node_Base? selected);
