partial class ThumbviewSortControl
{
	/// <summary>
	/// Takes the filter, grouping and sort of the current view and repaints.
	/// </summary>
	private void RefreshState()
	{
		this.sortFilter = uCoreServices.DataContext.Instance.CurrentState.GetFilter();
		this.Invalidate();
	}
}
