/*
 * Immutable record with a visibility flag, a node list and an optional selection; its equality
 * compares the list by reference, not by items.
 */
using System.Collections.Generic;
using uCoreServices.TreeView;

namespace Calretec.BusinessLogic;

public record NavigationBarButtons(bool visible, List<Node_Base> nodes, Node_Base? selected);
