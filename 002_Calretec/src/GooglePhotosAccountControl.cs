/*
 * Settings panel for a Google Photos account: designer controls get translated captions at
 * construction, and Init stores the account and refreshes the view.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Calretec.UI.Settings;
using uStorage.Data;

internal sealed partial class GooglePhotosAccountControl : UserControl, IAccountControl
{
	private WebAccountGoogle webAccount;
	private EventHandler accountChanged;
	private GoogleAuthFlow authFlow;
	private HttpListener listener;
	private IContainer components;
	private Label labelTitle;
	private Button buttonAuthenticate;
	private Panel panelAuthenticate;
	private Panel panelAccount;
	private Label labelDescription;
	private Label labelAccountName;
	private Button buttonRemove;

	public GooglePhotosAccountControl()
	{
		// Creates the controls, so it must come before the caption assignments.
		InitializeComponent();
		buttonAuthenticate.Text = uPhoto.TR.Buttons.Authenticate;
		buttonRemove.Text = uPhoto.TR.Buttons.Remove;
		labelDescription.Text = uPhoto.TR.Settings.GooglePhotos_text;
	}

	public void Init(WebAccount account)
	{
		// Throws InvalidCastException for any other account type; the field is set before
		// UpdateView so the view reflects the new account.
		webAccount = (WebAccountGoogle)account;
		UpdateView();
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
