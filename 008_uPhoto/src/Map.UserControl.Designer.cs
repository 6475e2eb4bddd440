partial class DistanceSettingsPanel
{
	/**
	 <summary>DistanceSettingsPanel class constructor.</summary>
	*/
	public DistanceSettingsPanel()
	{
		InitializeComponent();
	}

	/**
	 <summary>Overrides the size-changed event routine and keeps the grouped button at the right edge.</summary>
	 <param name="e">Event arguments.</param>
	*/
	protected override void OnSizeChanged(System.EventArgs e)
	{
		base.OnSizeChanged(e);

		unitButton.Left = Width - unitButton.Width - 4;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}
}
