// The designer half of ThumbviewSortControl (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ThumbviewSortControl
{
	/// <summary>
	/// Only the three buttons join Controls, 30 pixels apart; the three context menus are
	/// registered in the components container.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		filterMenu = new global::System.Windows.Forms.ContextMenuStrip(components);
		menuAllItems = new global::System.Windows.Forms.ToolStripMenuItem();
		menuShowingOnly = new global::System.Windows.Forms.ToolStripMenuItem();
		menuFiveStars = new global::System.Windows.Forms.ToolStripMenuItem();
		menuEdited = new global::System.Windows.Forms.ToolStripMenuItem();
		menuPhotos = new global::System.Windows.Forms.ToolStripMenuItem();
		menuVideos = new global::System.Windows.Forms.ToolStripMenuItem();
		filterSeparator = new global::System.Windows.Forms.ToolStripSeparator();
		groupMenu = new global::System.Windows.Forms.ContextMenuStrip(components);
		menuNoGroups = new global::System.Windows.Forms.ToolStripMenuItem();
		groupSeparator = new global::System.Windows.Forms.ToolStripSeparator();
		menuGroupEventAlbum = new global::System.Windows.Forms.ToolStripMenuItem();
		menuGroupFolder = new global::System.Windows.Forms.ToolStripMenuItem();
		menuGroupDate = new global::System.Windows.Forms.ToolStripMenuItem();
		menuGroupKeywords = new global::System.Windows.Forms.ToolStripMenuItem();
		menuGroupRating = new global::System.Windows.Forms.ToolStripMenuItem();
		menuGroupCamera = new global::System.Windows.Forms.ToolStripMenuItem();
		menuGroupPeople = new global::System.Windows.Forms.ToolStripMenuItem();
		menuGroupBy = new global::System.Windows.Forms.ToolStripMenuItem();
		sortMenu = new global::System.Windows.Forms.ContextMenuStrip(components);
		menuSortBy = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortName = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortPhotosCount = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortCamera = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortDate = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortKeywords = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortRating = new global::System.Windows.Forms.ToolStripMenuItem();
		sortSeparator = new global::System.Windows.Forms.ToolStripSeparator();
		menuAscending = new global::System.Windows.Forms.ToolStripMenuItem();
		menuDescending = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortFileSize = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortOption1 = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortOption2 = new global::System.Windows.Forms.ToolStripMenuItem();
		sortSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
		menuSortOption3 = new global::System.Windows.Forms.ToolStripMenuItem();
		menuSortOption4 = new global::System.Windows.Forms.ToolStripMenuItem();
		filterButton = new global::GroupedButton();
		groupButton = new global::GroupedButton();
		sortButton = new global::GroupedButton();
		SuspendLayout();
		filterButton.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(filterButton);
		groupButton.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(groupButton);
		sortButton.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(sortButton);
		ClientSize = new global::System.Drawing.Size(400, 120);
		ResumeLayout(false);
		PerformLayout();
	}
}
