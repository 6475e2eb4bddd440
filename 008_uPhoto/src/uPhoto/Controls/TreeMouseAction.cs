/// <summary>
/// What a press on the folder tree (uTreeView2) has started: nothing, a rename, or a press on an
/// already selected node that becomes a drag once the mouse moves.
/// </summary>
internal enum TreeMouseAction
{
	NoAction,
	Renaming,
	MouseDownY
}
