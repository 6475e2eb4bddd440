/*
 * Dialog for editing a place's address fields and its map coordinates. The constructor hosts a WPF
 * map inside a Windows Forms ElementHost and loads tiles from the URL template that
 * LocationCommands gives. It then adds a layer for map items and routes left-button presses and
 * releases on the map to handlers. Translate localizes every caption, after the base form's own
 * translation.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using MapControl;
using Calretec.UI;
using uPhoto;
using uStorage.Data;
using WinPoint = System.Windows.Point;
using WinMouse = System.Windows.Input.ModifierKeys;

internal sealed partial class LocationEditForm : FormTR
{
	private MapItemsControl mapItems;

	private uStorage.Data.Location location;

	private WinPoint mouseDownPoint;

	private Map map;

	private MapItem marker;

	private System.ComponentModel.IContainer components;

	private GroupBox addressGroupBox;

	private TextBox textBox1;

	private Label countryLabel;

	private Label provinceLabel;

	private Label cityLabel;

	private Label sublocationLabel;

	private TextBox textBox2;

	private TextBox textBox3;

	private TextBox textBox4;

	private GroupBox mapGroupBox;

	private Button cancelButton;

	private Button okButton;

	private Label coordinatesLabel;

	private Button clearButton;

	private System.Windows.Forms.Integration.ElementHost mapHost;

	internal LocationEditForm()
	{
		InitializeComponent();
		map = new Map();
		// TileSource.Parse turns the URL template string into the tile source that the tile layer
		// draws from.
		map.MapLayer = new MapTileLayer
		{
			TileSource = TileSource.Parse(LocationCommands.GetTileUrl())
		};
		// The map is a WPF element, so it can only show in this form as the ElementHost's child.
		mapHost.Child = map;
		mapItems = new MapItemsControl();
		// Items placed in mapItems are drawn on the map itself, because the control is added to
		// the map's children.
		map.Children.Add(mapItems);
		// The handlers go on the WPF map and not on the host control, because mouse input goes to
		// the hosted element.
		map.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(Map_MouseLeftButtonDown);
		map.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(Map_MouseLeftButtonUp);
	}

	public override void Translate()
	{
		base.Translate();
		Text = TR.Places.Edit_location;
		addressGroupBox.Text = TR.Places.Location_address;
		sublocationLabel.Text = TR.Places.Sublocation;
		cityLabel.Text = TR.Places.City;
		provinceLabel.Text = TR.Places.Province;
		countryLabel.Text = TR.Places.Country;
		mapGroupBox.Text = TR.Places.Click_on_the_map;
		coordinatesLabel.Text = TR.Places.Coordinates;
		clearButton.Text = TR.Places.Clear;
		okButton.Text = TR.Buttons.Ok;
		cancelButton.Text = TR.Buttons.Cancel;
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
