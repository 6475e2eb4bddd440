using uCoreServices;

partial class ThumbviewSortControl
{
	/// <summary>
	/// Takes the filter, grouping and sort of the current view (the empty filter when no view is
	/// open yet) and repaints.
	/// </summary>
	private void RefreshState()
	{
		uState state = uCoreServices.DataContext.Instance.CurrentState;
		this.sortFilter = state != null ? state.GetFilter() : SortFilter.Empty;
		this.Invalidate();
	}
}
