sealed partial class DistanceSettingsPanel : System.Windows.Forms.UserControl
{
	private uStorage.Data.SmartAlbumValues.DistanceMeasureValue distanceValue;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.NumericUpDown distanceUpDown;
	private System.Windows.Forms.ComboBox unitComboBox;
	/// <summary>
	/// The designer partial moves this button on every resize so it sits 4 pixels from the right
	/// edge. For example, a width of 200 and a button width of 30 give Left 166.
	/// </summary>
	private GroupedButton unitButton;
	private System.Windows.Forms.Label distanceLabel;
	private System.Windows.Forms.Label unitLabel;
}
