/*
 * Hosts a settings dialog with a strip of tab buttons across the top, where each tab shows one of
 * nine settings pages in pnlMain. The constructor creates every page once and subscribes to their
 * events. Init must then run before the dialog is used: it hands the settings and model to every
 * page, opens a sub-view of the Accounts page and presses the starting tab. _selected holds the
 * current tab: Init and every tab click handler set it, then call UpdateView, which swaps the page
 * and resizes the tabs. OK and Cancel only set DialogResult, and Finit releases the pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using uCoreServices;
using uPhoto.Controls;
using Model = Calretec.Models.ApplicationModel;
using uStorage;
using Calretec.UI;

namespace uPhoto.Settings {
  public partial class frmSettings : FormTR, ITranslate {

    #region Declarations

    /// <summary>
    /// Read by UpdateView to pick both the hosted page and which tab is drawn at full height.
    /// </summary>
    private SettingTypeEnum _selected;
    /// <summary>
    /// Holds the page that UpdateView last placed in pnlMain.
    /// </summary>
    private Control _clickedControl;

    /// <summary>
    /// The pages are built once and live as long as the form. Controls.Clear in UpdateView only
    /// detaches the old page and does not dispose it, so each page keeps its state across tab
    /// switches.
    /// </summary>
    public ucSettings_Advanced moView_Advanced;
    private ucSettings_Appearance _view_1;
    private ucSettings_General _viewGeneral;
    private ucSettings_RAW _view_5;
    private ucSettings_Accounts _viewAccounts;
    private ucSettings_Lang _viewLanguage;
    private ucSettings_Apps _viewApps;
    private ucSettings_Info _viewInfo;
    private ucSettings_Thumb _viewThumb;

    private Model _model;
    /// <summary>
    /// Created in Init and run against the Apps page.
    /// </summary>
    private ChangeApplicationsListController _applicationListController;

    /// <summary>
    /// The form re-raises these events from the Appearance page, so callers subscribe to the form
    /// and not to the page.
    /// </summary>
    public delegate void BackgroundIntensityChanged(byte intensity);

    public delegate void UITextSizeChanged(int size);

    public event BackgroundIntensityChanged OnPhotoBackgroundIntensityChanged;

    public event UITextSizeChanged OnUITextSizeChanged;

    /// <summary>
    /// Re-raised from the General page with the page's own sender passed through.
    /// </summary>
    public event EventHandler<int> OnFaceProposalChange;

    #endregion


    #region Life cycle

    /// <summary>
    /// These handlers are attached once and never detached; the pages and the form share one
    /// lifetime.
    /// </summary>
    public frmSettings() {
      InitializeComponent();
      moView_Advanced = new ucSettings_Advanced();
      _view_1 = new ucSettings_Appearance();
      _viewGeneral = new ucSettings_General();
      _view_5 = new ucSettings_RAW();
      _viewAccounts = new ucSettings_Accounts();
      _viewLanguage = new ucSettings_Lang();
      _viewApps = new ucSettings_Apps();
      _viewInfo = new ucSettings_Info();
      _viewThumb = new ucSettings_Thumb();
      _view_1.BackgroundIntensityChanged += On_PhotoBackgroundIntensityChanged;
      _view_1.UITextSizeChanged += On_UITextSizeChanged;
      _view_1.TreeMatteChanged += On_AppearanceOptionChanged;
      _viewAccounts.OnActivate += On_Activate;
      _viewGeneral.OnFaceProposalChange += On_FaceProposalChange;
      // ScaleInteger scales the 62-pixel tab strip height. UpdateView derives every tab button's
      // height from panel1.Height.
      panel1.Height = FontManager.ScaleInteger(62);
    }

    public override void Translate() {
      dtnAppearance.Text = TR.Buttons.Appearance;
      btnCancel.Text = TR.Buttons.Cancel;
      dtnGeneral.Text = TR.Buttons.General;
      btnOk.Text = TR.Buttons.Ok;
      Text = TR.Settings._Settings;
      // The Advanced tab shows the Import caption, matching its designer text.
      dtnAdvanced.Text = TR.Buttons.Import;
      dtnRAW.Text = TR.Buttons.RAW;
      dtnAccounts.Text = TR.Buttons.Accounts;
      dtnLanguage.Text = TR.Buttons.Language;
      dtnApps.Text = TR.Buttons.Apps;
      dtnInfo.Text = TR.Buttons.Info_panel;
      dtnThumb.Text = TR.Buttons.Thumbnail;
    }

    private void On_AppearanceOptionChanged(object sender, bool value) {
    }

    /// <summary>
    /// Lets the Accounts page bring this dialog to the front.
    /// </summary>
    private void On_Activate(object sender, EventArgs e) {
      Activate();
    }

    private void On_FaceProposalChange(object sender, int p) {
      OnFaceProposalChange?.Invoke(sender, p);
    }

    private void On_UITextSizeChanged(int size) {
      OnUITextSizeChanged?.Invoke(size);
    }

    private void On_PhotoBackgroundIntensityChanged(byte intensity) {
      OnPhotoBackgroundIntensityChanged?.Invoke(intensity);
    }

    #endregion

    #region Public

    /// <summary>
    /// Both settings objects and the model go to all nine pages. The account argument only chooses
    /// a sub-view inside the Accounts page and does not change which tab opens; None, or any value
    /// not listed, leaves the page as it is.
    /// </summary>
    public void Init(
      ProjectSettings settings,
      ProjectSettings settings2,
      Model model,
      SettingTypeEnum preOpen = SettingTypeEnum.General,
      AccountType account = AccountType.None
    ) {
      _model = model;
      _viewGeneral.Init(settings, settings2, model);
      _view_1.Init(settings, settings2, model);
      moView_Advanced.Init(settings, settings2, model);
      _view_5.Init(settings, settings2, _model);
      _viewAccounts.Init(settings, settings2, _model);
      _viewLanguage.Init(settings, settings2, _model);
      _viewApps.Init(settings, settings2, _model);
      _viewInfo.Init(settings, settings2, _model);
      _viewThumb.Init(settings, settings2, _model);
      _applicationListController = new ChangeApplicationsListController();
      _applicationListController.Run(_viewApps);
      if (account == AccountType.Flickr) {
        _viewAccounts.ShowFlickr();
      } else if (account == AccountType.Google) {
        _viewAccounts.ShowGoogle();
      } else if (account == AccountType.Gmail) {
        _viewAccounts.ShowGmail();
      } else if (account == AccountType.SmugMug) {
        _viewAccounts.ShowSmugMug();
      }
      _selected = preOpen;
      // The default case presses the General button for any value that has no case of its own.
      switch (_selected) {
      case SettingTypeEnum.Accounts:
        dtnAccounts.PushButton();
        break;
      case SettingTypeEnum.Advanced:
        dtnAdvanced.PushButton();
        break;
      case SettingTypeEnum.Appearance:
        dtnAppearance.PushButton();
        break;
      case SettingTypeEnum.General:
        dtnGeneral.PushButton();
        break;
      case SettingTypeEnum.RAW:
        dtnRAW.PushButton();
        break;
      case SettingTypeEnum.Lang:
        dtnLanguage.PushButton();
        break;
      case SettingTypeEnum.Apps:
        dtnApps.PushButton();
        break;
      case SettingTypeEnum.Info:
        dtnInfo.PushButton();
        break;
      case SettingTypeEnum.Thumb:
        dtnThumb.PushButton();
        break;
      default:
        dtnGeneral.PushButton();
        break;
      }
      // UpdateView places the page for _selected, whatever the button press did.
      UpdateView();
    }

    /// <summary>
    /// Calls Finit on each of the nine pages in turn.
    /// </summary>
    public void Finit() {
      moView_Advanced.Finit();
      _view_1.Finit();
      _viewGeneral.Finit();
      _view_5.Finit();
      _viewAccounts.Finit();
      _viewLanguage.Finit();
      _viewApps.Finit();
      _viewInfo.Finit();
      _viewThumb.Finit();
    }

    /// <summary>
    /// Releases the Accounts page as soon as the form closes, after the base Closing handlers have
    /// run.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e) {
      base.OnClosing(e);
      _viewAccounts.Finit();
    }

    #endregion


    #region Private

    /// <summary>
    /// Layout is suspended while the old page is detached and the new one is docked, so the swap is
    /// laid out in one pass.
    /// </summary>
    private void UpdateView() {
      pnlMain.SuspendLayout();
      pnlMain.Controls.Clear();
      Control control = null;
      switch (_selected) {
      case SettingTypeEnum.General:
        control = _viewGeneral;
        break;
      case SettingTypeEnum.Advanced:
        control = moView_Advanced;
        break;
      case SettingTypeEnum.Appearance:
        control = _view_1;
        break;
      case SettingTypeEnum.RAW:
        control = _view_5;
        break;
      case SettingTypeEnum.Accounts:
        control = _viewAccounts;
        break;
      case SettingTypeEnum.Lang:
        control = _viewLanguage;
        break;
      case SettingTypeEnum.Apps:
        control = _viewApps;
        break;
      case SettingTypeEnum.Info:
        control = _viewInfo;
        break;
      case SettingTypeEnum.Thumb:
        control = _viewThumb;
        break;
      case SettingTypeEnum.HEIC:
        break;
      }
      _clickedControl = control;
      // Setting Parent adds the page to pnlMain.Controls. Fill docking then sizes it to the panel,
      // below the panel's 8-pixel top padding.
      control.Parent = pnlMain;
      control.Dock = DockStyle.Fill;
      // The selected tab is as tall as panel1 and the others are one pixel shorter. For example,
      // with panel1 at 62, the selected tab is 62 high and the others 61. The buttons sit in front
      // of the 1-pixel pnlDelimiter docked at panel1's bottom, so the line shows under every tab
      // except the selected one, which covers it.
      dtnAppearance.Height = _selected == SettingTypeEnum.Appearance ? panel1.Height : panel1.Height - 1;
      dtnGeneral.Height = _selected == SettingTypeEnum.General ? panel1.Height : panel1.Height - 1;
      dtnAdvanced.Height = _selected == SettingTypeEnum.Advanced ? panel1.Height : panel1.Height - 1;
      dtnRAW.Height = _selected == SettingTypeEnum.RAW ? panel1.Height : panel1.Height - 1;
      dtnAccounts.Height = _selected == SettingTypeEnum.Accounts ? panel1.Height : panel1.Height - 1;
      dtnLanguage.Height = _selected == SettingTypeEnum.Lang ? panel1.Height : panel1.Height - 1;
      dtnApps.Height = _selected == SettingTypeEnum.Apps ? panel1.Height : panel1.Height - 1;
      dtnInfo.Height = _selected == SettingTypeEnum.Info ? panel1.Height : panel1.Height - 1;
      dtnThumb.Height = _selected == SettingTypeEnum.Thumb ? panel1.Height : panel1.Height - 1;
      pnlMain.ResumeLayout();
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      // On a form shown with ShowDialog, assigning DialogResult closes the form and returns that
      // value.
      DialogResult = DialogResult.Cancel;
    }

    private void btnOk_Click(object sender, EventArgs e) {
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Each tab handler only records its page and redraws through UpdateView.
    /// </summary>
    private void dtnGeneral_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.General;
      UpdateView();
    }

    private void dtnAppearance_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.Appearance;
      UpdateView();
    }

    private void dtnAdvanced_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.Advanced;
      UpdateView();
    }

    private void dtnRAW_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.RAW;
      UpdateView();
    }

    private void dtnAccounts_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.Accounts;
      UpdateView();
    }

    private void dtnHEIC_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.HEIC;
      UpdateView();
    }

    private void dtnLanguage_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.Lang;
      UpdateView();
    }

    /// <summary>
    /// Widens every tab to the widest tab and lays the tabs edge to edge in TabIndex order,
    /// replacing the designer positions. That order is General, Appearance, Advanced, RAW,
    /// Accounts, Language, Apps, Info, Thumb. pnlDelimiter is not a WButton, so it is left out.
    /// </summary>
    private void frmSettings_Load(object sender, EventArgs e) {
      Graphics graphics = CreateGraphics();
      var sortedList = from button in panel1.Controls.OfType<WButton>()
                       orderby button.TabIndex
                       select button;
      var list = sortedList.ToList();
      int max = Convert.ToInt32(list.Select((uPhoto.Controls.WButton b) => b.Width).Max());
      for (int i = 0; i < list.Count; i++) {
        list[i].Width = max;
        list[i].Left = i * max;
      }
      graphics.Dispose();
      Width = list.Count * max;
      Refresh();
    }

    private void dtnApps_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.Apps;
      UpdateView();
    }

    private void dtnInfo_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.Info;
      UpdateView();
    }

    private void dtnThumb_Click(object sender, EventArgs e) {
      _selected = SettingTypeEnum.Thumb;
      UpdateView();
    }

    /// <summary>
    /// Only the designer component container is disposed here; the page controls are not.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Docking follows the order in which controls are added. pnlMain is added first, so it is
    /// docked last and fills whatever space the top tab strip and the bottom OK/Cancel panel leave.
    /// </summary>
    private void InitializeComponent() {
      panel1 = new System.Windows.Forms.Panel();
      dtnThumb = new uPhoto.Controls.WButton();
      dtnInfo = new uPhoto.Controls.WButton();
      dtnApps = new uPhoto.Controls.WButton();
      dtnLanguage = new uPhoto.Controls.WButton();
      dtnAccounts = new uPhoto.Controls.WButton();
      dtnRAW = new uPhoto.Controls.WButton();
      dtnAdvanced = new uPhoto.Controls.WButton();
      dtnAppearance = new uPhoto.Controls.WButton();
      dtnGeneral = new uPhoto.Controls.WButton();
      pnlDelimiter = new System.Windows.Forms.Panel();
      pnlMain = new System.Windows.Forms.Panel();
      panel3 = new System.Windows.Forms.Panel();
      btnCancel = new System.Windows.Forms.Button();
      btnOk = new System.Windows.Forms.Button();
      panel1.SuspendLayout();
      panel3.SuspendLayout();
      SuspendLayout();
      // 
      // panel1
      // 
      panel1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
      panel1.Controls.Add(dtnThumb);
      panel1.Controls.Add(dtnInfo);
      panel1.Controls.Add(dtnApps);
      panel1.Controls.Add(dtnLanguage);
      panel1.Controls.Add(dtnAccounts);
      panel1.Controls.Add(dtnRAW);
      panel1.Controls.Add(dtnAdvanced);
      panel1.Controls.Add(dtnAppearance);
      panel1.Controls.Add(dtnGeneral);
      panel1.Controls.Add(pnlDelimiter);
      panel1.Dock = System.Windows.Forms.DockStyle.Top;
      panel1.Location = new System.Drawing.Point(0, 0);
      panel1.Name = "panel1";
      panel1.Size = new System.Drawing.Size(851, 61);
      panel1.TabIndex = 0;
      // 
      // dtnThumb
      // 
      dtnThumb.AllowDrop = true;
      dtnThumb.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnThumb.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnThumb.BackgroundImage = uPhoto.Properties.Resources.thumbnails24x24;
      dtnThumb.BackgroundImageDisabled = null;
      dtnThumb.BackgroundImageDown = null;
      dtnThumb.BackgroundImageHovered = null;
      dtnThumb.BackgroundImagePressed = null;
      dtnThumb.BackImage = null;
      dtnThumb.ColorFrom = System.Drawing.Color.Empty;
      dtnThumb.ColorTo = System.Drawing.Color.Empty;
      dtnThumb.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnThumb.GradientBackground = false;
      dtnThumb.GroupIndex = 1;
      dtnThumb.Image = null;
      dtnThumb.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnThumb.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnThumb.LabelPadding = new System.Windows.Forms.Padding(0, 39, 0, 0);
      dtnThumb.Location = new System.Drawing.Point(230, 0);
      dtnThumb.Name = "dtnThumb";
      dtnThumb.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnThumb.Size = new System.Drawing.Size(74, 60);
      dtnThumb.TabIndex = 19;
      dtnThumb.Tag = "t";
      dtnThumb.Text = "Thumb";
      dtnThumb.Click += new System.EventHandler(dtnThumb_Click);
      // 
      // dtnInfo
      // 
      dtnInfo.AllowDrop = true;
      dtnInfo.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnInfo.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnInfo.BackgroundImage = uPhoto.Properties.Resources.dialog24x24;
      dtnInfo.BackgroundImageDisabled = null;
      dtnInfo.BackgroundImageDown = null;
      dtnInfo.BackgroundImageHovered = null;
      dtnInfo.BackgroundImagePressed = null;
      dtnInfo.BackImage = null;
      dtnInfo.ColorFrom = System.Drawing.Color.Empty;
      dtnInfo.ColorTo = System.Drawing.Color.Empty;
      dtnInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnInfo.GradientBackground = false;
      dtnInfo.GroupIndex = 1;
      dtnInfo.Image = null;
      dtnInfo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnInfo.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnInfo.LabelPadding = new System.Windows.Forms.Padding(0, 39, 0, 0);
      dtnInfo.Location = new System.Drawing.Point(153, 0);
      dtnInfo.Name = "dtnInfo";
      dtnInfo.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnInfo.Size = new System.Drawing.Size(74, 60);
      dtnInfo.TabIndex = 18;
      dtnInfo.Tag = "t";
      dtnInfo.Text = "Info_panel";
      dtnInfo.Click += new System.EventHandler(dtnInfo_Click);
      // 
      // dtnApps
      // 
      dtnApps.AllowDrop = true;
      dtnApps.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnApps.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnApps.BackgroundImage = uPhoto.Properties.Resources.apps;
      dtnApps.BackgroundImageDisabled = null;
      dtnApps.BackgroundImageDown = null;
      dtnApps.BackgroundImageHovered = null;
      dtnApps.BackgroundImagePressed = null;
      dtnApps.BackImage = null;
      dtnApps.ColorFrom = System.Drawing.Color.Empty;
      dtnApps.ColorTo = System.Drawing.Color.Empty;
      dtnApps.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnApps.GradientBackground = false;
      dtnApps.GroupIndex = 1;
      dtnApps.Image = null;
      dtnApps.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnApps.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnApps.LabelPadding = new System.Windows.Forms.Padding(0, 39, 0, 0);
      dtnApps.Location = new System.Drawing.Point(612, 0);
      dtnApps.Name = "dtnApps";
      dtnApps.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnApps.Size = new System.Drawing.Size(74, 60);
      dtnApps.TabIndex = 17;
      dtnApps.Tag = "t";
      dtnApps.Text = "Apps";
      dtnApps.Click += new System.EventHandler(dtnApps_Click);
      // 
      // dtnLanguage
      // 
      dtnLanguage.AllowDrop = true;
      dtnLanguage.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnLanguage.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnLanguage.BackgroundImage = uPhoto.Properties.Resources.locale;
      dtnLanguage.BackgroundImageDisabled = null;
      dtnLanguage.BackgroundImageDown = null;
      dtnLanguage.BackgroundImageHovered = null;
      dtnLanguage.BackgroundImagePressed = null;
      dtnLanguage.BackImage = null;
      dtnLanguage.ColorFrom = System.Drawing.Color.Empty;
      dtnLanguage.ColorTo = System.Drawing.Color.Empty;
      dtnLanguage.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnLanguage.GradientBackground = false;
      dtnLanguage.GroupIndex = 1;
      dtnLanguage.Image = null;
      dtnLanguage.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnLanguage.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnLanguage.LabelPadding = new System.Windows.Forms.Padding(0, 39, 0, 0);
      dtnLanguage.Location = new System.Drawing.Point(532, 0);
      dtnLanguage.Name = "dtnLanguage";
      dtnLanguage.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnLanguage.Size = new System.Drawing.Size(74, 60);
      dtnLanguage.TabIndex = 16;
      dtnLanguage.Tag = "t";
      dtnLanguage.Text = "Language";
      dtnLanguage.Click += new System.EventHandler(dtnLanguage_Click);
      // 
      // dtnAccounts
      // 
      dtnAccounts.AllowDrop = true;
      dtnAccounts.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnAccounts.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnAccounts.BackgroundImage = uPhoto.Properties.Resources._164handshake;
      dtnAccounts.BackgroundImageDisabled = null;
      dtnAccounts.BackgroundImageDown = null;
      dtnAccounts.BackgroundImageHovered = null;
      dtnAccounts.BackgroundImagePressed = null;
      dtnAccounts.BackImage = null;
      dtnAccounts.ColorFrom = System.Drawing.Color.Empty;
      dtnAccounts.ColorTo = System.Drawing.Color.Empty;
      dtnAccounts.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnAccounts.GradientBackground = false;
      dtnAccounts.GroupIndex = 1;
      dtnAccounts.Image = null;
      dtnAccounts.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnAccounts.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnAccounts.LabelPadding = new System.Windows.Forms.Padding(0, 39, 0, 0);
      dtnAccounts.Location = new System.Drawing.Point(457, 0);
      dtnAccounts.Name = "dtnAccounts";
      dtnAccounts.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnAccounts.Size = new System.Drawing.Size(74, 60);
      dtnAccounts.TabIndex = 14;
      dtnAccounts.Tag = "t";
      dtnAccounts.Text = "Accounts";
      dtnAccounts.Click += new System.EventHandler(dtnAccounts_Click);
      // 
      // dtnRAW
      // 
      dtnRAW.AllowDrop = true;
      dtnRAW.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnRAW.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnRAW.BackgroundImage = uPhoto.Properties.Resources.raw24x24;
      dtnRAW.BackgroundImageDisabled = null;
      dtnRAW.BackgroundImageDown = null;
      dtnRAW.BackgroundImageHovered = null;
      dtnRAW.BackgroundImagePressed = null;
      dtnRAW.BackImage = null;
      dtnRAW.ColorFrom = System.Drawing.Color.Empty;
      dtnRAW.ColorTo = System.Drawing.Color.Empty;
      dtnRAW.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnRAW.GradientBackground = false;
      dtnRAW.GroupIndex = 1;
      dtnRAW.Image = null;
      dtnRAW.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnRAW.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnRAW.LabelPadding = new System.Windows.Forms.Padding(0, 39, 0, 0);
      dtnRAW.Location = new System.Drawing.Point(382, 0);
      dtnRAW.Name = "dtnRAW";
      dtnRAW.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnRAW.Size = new System.Drawing.Size(74, 60);
      dtnRAW.TabIndex = 13;
      dtnRAW.Tag = "t";
      dtnRAW.Text = "RAW";
      dtnRAW.Click += new System.EventHandler(dtnRAW_Click);
      // 
      // dtnAdvanced
      // 
      dtnAdvanced.AllowDrop = true;
      dtnAdvanced.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnAdvanced.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnAdvanced.BackgroundImage = uPhoto.Properties.Resources.download24x24;
      dtnAdvanced.BackgroundImageDisabled = null;
      dtnAdvanced.BackgroundImageDown = null;
      dtnAdvanced.BackgroundImageHovered = null;
      dtnAdvanced.BackgroundImagePressed = null;
      dtnAdvanced.BackImage = null;
      dtnAdvanced.ColorFrom = System.Drawing.Color.Empty;
      dtnAdvanced.ColorTo = System.Drawing.Color.Empty;
      dtnAdvanced.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnAdvanced.GradientBackground = false;
      dtnAdvanced.GroupIndex = 1;
      dtnAdvanced.Image = null;
      dtnAdvanced.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnAdvanced.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnAdvanced.LabelPadding = new System.Windows.Forms.Padding(0, 39, 0, 0);
      dtnAdvanced.Location = new System.Drawing.Point(308, 0);
      dtnAdvanced.Name = "dtnAdvanced";
      dtnAdvanced.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnAdvanced.Size = new System.Drawing.Size(74, 60);
      dtnAdvanced.TabIndex = 12;
      dtnAdvanced.Tag = "t";
      dtnAdvanced.Text = "Import";
      dtnAdvanced.Click += new System.EventHandler(dtnAdvanced_Click);
      // 
      // dtnAppearance
      // 
      dtnAppearance.AllowDrop = true;
      dtnAppearance.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnAppearance.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnAppearance.BackgroundImage = uPhoto.Properties.Resources.brush;
      dtnAppearance.BackgroundImageDisabled = null;
      dtnAppearance.BackgroundImageDown = null;
      dtnAppearance.BackgroundImageHovered = null;
      dtnAppearance.BackgroundImagePressed = null;
      dtnAppearance.BackImage = null;
      dtnAppearance.ColorFrom = System.Drawing.Color.Empty;
      dtnAppearance.ColorTo = System.Drawing.Color.Empty;
      dtnAppearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnAppearance.GradientBackground = false;
      dtnAppearance.GroupIndex = 1;
      dtnAppearance.Image = null;
      dtnAppearance.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnAppearance.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnAppearance.LabelPadding = new System.Windows.Forms.Padding(0, 40, 0, 0);
      dtnAppearance.Location = new System.Drawing.Point(74, 0);
      dtnAppearance.Name = "dtnAppearance";
      dtnAppearance.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnAppearance.Size = new System.Drawing.Size(74, 60);
      dtnAppearance.TabIndex = 10;
      dtnAppearance.Tag = "t";
      dtnAppearance.Text = "Appearance";
      dtnAppearance.Click += new System.EventHandler(dtnAppearance_Click);
      // 
      // dtnGeneral
      // 
      dtnGeneral.AllowDrop = true;
      dtnGeneral.BackColorDown = System.Drawing.Color.FromArgb(236, 236, 236);
      dtnGeneral.BackColorHover = System.Drawing.Color.FromArgb(164, 203, 255);
      dtnGeneral.BackgroundImage = uPhoto.Properties.Resources.settings;
      dtnGeneral.BackgroundImageDisabled = null;
      dtnGeneral.BackgroundImageDown = null;
      dtnGeneral.BackgroundImageHovered = null;
      dtnGeneral.BackgroundImagePressed = null;
      dtnGeneral.BackImage = null;
      dtnGeneral.ColorFrom = System.Drawing.Color.Empty;
      dtnGeneral.ColorTo = System.Drawing.Color.Empty;
      dtnGeneral.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
      dtnGeneral.GradientBackground = false;
      dtnGeneral.GroupIndex = 1;
      dtnGeneral.Image = null;
      dtnGeneral.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      dtnGeneral.ImagePadding = new System.Windows.Forms.Padding(0);
      dtnGeneral.LabelPadding = new System.Windows.Forms.Padding(0, 40, 0, 0);
      dtnGeneral.Location = new System.Drawing.Point(0, 0);
      dtnGeneral.Name = "dtnGeneral";
      dtnGeneral.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
      dtnGeneral.Size = new System.Drawing.Size(74, 60);
      dtnGeneral.TabIndex = 8;
      dtnGeneral.Tag = "Общее";
      dtnGeneral.Text = "General";
      dtnGeneral.Click += new System.EventHandler(dtnGeneral_Click);
      // 
      // pnlDelimiter
      // 
      pnlDelimiter.BackColor = System.Drawing.Color.White;
      pnlDelimiter.Dock = System.Windows.Forms.DockStyle.Bottom;
      pnlDelimiter.Location = new System.Drawing.Point(0, 60);
      pnlDelimiter.Name = "pnlDelimiter";
      pnlDelimiter.Size = new System.Drawing.Size(851, 1);
      pnlDelimiter.TabIndex = 11;
      // 
      // pnlMain
      // 
      pnlMain.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
      pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
      pnlMain.Location = new System.Drawing.Point(0, 61);
      pnlMain.Name = "pnlMain";
      pnlMain.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
      pnlMain.Size = new System.Drawing.Size(851, 548);
      pnlMain.TabIndex = 1;
      // 
      // panel3
      // 
      panel3.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
      panel3.Controls.Add(btnCancel);
      panel3.Controls.Add(btnOk);
      panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
      panel3.Location = new System.Drawing.Point(0, 609);
      panel3.Name = "panel3";
      panel3.Size = new System.Drawing.Size(851, 49);
      panel3.TabIndex = 2;
      // 
      // btnCancel
      // 
      btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      btnCancel.AutoSize = true;
      btnCancel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
      btnCancel.Location = new System.Drawing.Point(732, 8);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new System.Drawing.Size(107, 30);
      btnCancel.TabIndex = 1;
      btnCancel.Text = "CANCEL";
      btnCancel.UseVisualStyleBackColor = true;
      btnCancel.Click += new System.EventHandler(btnCancel_Click);
      // 
      // btnOk
      // 
      btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      btnOk.AutoSize = true;
      btnOk.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
      btnOk.Location = new System.Drawing.Point(611, 8);
      btnOk.Name = "btnOk";
      btnOk.Size = new System.Drawing.Size(106, 30);
      btnOk.TabIndex = 0;
      btnOk.Text = "ОК";
      btnOk.UseVisualStyleBackColor = true;
      btnOk.Click += new System.EventHandler(btnOk_Click);
      // 
      // frmSettings
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
      ClientSize = new System.Drawing.Size(851, 658);
      Controls.Add(pnlMain);
      Controls.Add(panel3);
      Controls.Add(panel1);
      KeyPreview = true;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "frmSettings";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      Text = "Settings";
      Load += new System.EventHandler(frmSettings_Load);
      panel1.ResumeLayout(false);
      panel3.ResumeLayout(false);
      panel3.PerformLayout();
      ResumeLayout(false);
    }

    #endregion
  }
}
