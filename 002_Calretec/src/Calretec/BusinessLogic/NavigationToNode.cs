/*
 * Wraps one nullable node, and the record itself accepts null without any check.
 */
using uCoreServices.TreeView;

namespace Calretec.BusinessLogic;

public record NavigationToNode(Node_Base? node);
