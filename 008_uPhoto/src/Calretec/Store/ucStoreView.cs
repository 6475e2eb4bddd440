/*
 * Hosts a store plugin that is loaded as an assembly and shown inside this control. Open shows a
 * loading message, then looks for calretec_store.dll in the startup folder. If that file is
 * absent, it reads an XML document from the server that gives a version and a file address. It
 * downloads the file into memory when no assembly is loaded or the versions differ, unzips the
 * first entry and loads it as the assembly. The plugin's main view is then docked into the plugin
 * panel, and its ShowSettingsPanel and ExitApp events are passed on through this control's own
 * events. Call SetProxy before Open so the proxy reaches the plugin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.CSharp;
using uPhoto;
using uCoreServices.Server;
using uCoreServices.IO;
using uPhoto.Controls;
using ICSharpCode.SharpZipLib.Zip;
using uCoreServices.Logger;

namespace Calretec.Store
{
    public class ucStoreView : UserControlTR
    {
        /// <summary>
        /// Records how far the last Open got: Opening while loading, Opened once the plugin view is
        /// being created, and Error after a failure.
        /// </summary>
        private enum State
        {
            None,
            Opening,
            Opened,
            Error
        }

        /// <summary>
        /// One downloader serves every Open, and the progress callback reads its Progress property.
        /// </summary>
        private FileDownloader _downloader = new FileDownloader();
        /// <summary>
        /// These delegate fields back the events declared below and stay null until a handler is
        /// added.
        /// </summary>
        private EventHandler ExitApp;
        private EventHandler ShowSettingsPanel;
        internal object Proxy;
        /// <summary>
        /// The loaded plugin assembly is kept between Open calls, so the server path can skip the
        /// download when the version matches.
        /// </summary>
        private Assembly storeAssm;
        private State state;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox _pbLoading;
        private System.Windows.Forms.Label _lblInfo;
        private System.Windows.Forms.Panel _pnlLoading;
        private System.Windows.Forms.Panel _pnlPlugin;
        private System.Windows.Forms.Button _btnRetry;
        /// <summary>
        /// Holds the latest progress reported by the downloader; on completion only the value 100
        /// counts as success.
        /// </summary>
        private int downloadProgress;
        /// <summary>
        /// downloadStream receives the zipped download and fileStream receives the unpacked
        /// assembly bytes.
        /// </summary>
        private MemoryStream downloadStream;
        private MemoryStream fileStream;

        public ucStoreView()
        {
            this.InitializeComponent();
            // With UserPaint, AllPaintingInWmPaint, Opaque and double buffering, the control
            // paints itself without a separate background erase, which reduces flicker.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Opaque, true);
            DoubleBuffered = true;
            UpdateStyles();
            this.BackColor = Color.WhiteSmoke;
            this._pbLoading.Image = Resources.calretec_md;
            this._pbLoading.Visible = false;
            this._lblInfo.Visible = false;
        }

        /// <summary>
        /// The add and remove accessors do not lock. Each reads the current delegate, builds the
        /// combined or reduced delegate, and swaps it in with CompareExchange only if the field has
        /// not changed. If another thread changed it first, the loop retries with the newer value,
        /// so no handler is lost.
        /// </summary>
        internal event EventHandler ShowSettingsPanelRequest
        {
            add
            {
                EventHandler oldHandler;
                EventHandler newHandler;
                EventHandler tmpHandler;
                tmpHandler = this.ShowSettingsPanel;
                do
                {
                    oldHandler = tmpHandler;
                    newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                    tmpHandler = System.Threading.Interlocked.CompareExchange(ref this.ShowSettingsPanel, newHandler, oldHandler);
                }
                while ((Object)tmpHandler != (Object)oldHandler);
            }
            remove
            {
                EventHandler oldHandler;
                EventHandler newHandler;
                EventHandler tmpHandler;
                tmpHandler = this.ShowSettingsPanel;
                do
                {
                    oldHandler = tmpHandler;
                    newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                    tmpHandler = System.Threading.Interlocked.CompareExchange(ref this.ShowSettingsPanel, newHandler, oldHandler);
                }
                while ((Object)tmpHandler != (Object)oldHandler);
            }
        }

        /// <summary>
        /// Uses the same lock-free compare-and-swap pattern as ShowSettingsPanelRequest.
        /// </summary>
        internal event EventHandler ExitAppRequest
        {
            add
            {
                EventHandler oldHandler;
                EventHandler newHandler;
                EventHandler tmpHandler;
                tmpHandler = this.ExitApp;
                do
                {
                    oldHandler = tmpHandler;
                    newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                    tmpHandler = System.Threading.Interlocked.CompareExchange(ref this.ExitApp, newHandler, oldHandler);
                }
                while ((Object)tmpHandler != (Object)oldHandler);
            }
            remove
            {
                EventHandler oldHandler;
                EventHandler newHandler;
                EventHandler tmpHandler;
                tmpHandler = this.ExitApp;
                do
                {
                    oldHandler = tmpHandler;
                    newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                    tmpHandler = System.Threading.Interlocked.CompareExchange(ref this.ExitApp, newHandler, oldHandler);
                }
                while ((Object)tmpHandler != (Object)oldHandler);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// CreateStoreFromPlugin reads Proxy only while it builds the plugin, so a proxy set after
        /// that does not reach the plugin.
        /// </summary>
        public void SetProxy(object proxy)
        {
            this.Proxy = proxy;
        }

        public void Open()
        {
            this.BackColor = Color.WhiteSmoke;
            this.state = State.Opening;
            this._pnlPlugin.Visible = false;
            // Clears the previous plugin's view so a new Open starts from an empty panel.
            this._pnlPlugin.Controls.Clear();
            this._pbLoading.Visible = true;
            this._lblInfo.Text = TR.Shop.Opening_Calretec_Shop;
            this._lblInfo.Visible = true;
            try
            {
                // The local dll wins; the server is asked only when that file is missing.
                if (!OpenPluginStore())
                    OpenStoreFromServer();
            }
            catch (Exception)
            {
                ShowError();
                return;
            }
        }

        /// <summary>
        /// Leaves the label visible with the failure text and shows the retry button.
        /// </summary>
        private void ShowError()
        {
            this.state = State.Error;
            this._pbLoading.Visible = false;
            this._lblInfo.Text = TR.Shop.Failed_to_open_Calretec_Shop;
            this._btnRetry.Visible = true;
        }

        private void Log(string str)
        {
            Logger.Append(str);
        }

        private void CreateStoreFromPlugin()
        {
            this.state = State.Opened;
            _pbLoading.Visible = false;
            _lblInfo.Visible = false;
            // The type is looked up by its full name and created through dynamic, so its members
            // resolve at run time. If the type is absent, CreateInstance throws rather than
            // returning null.
            Type StoreType = storeAssm.GetType("ImageLab2.PhotoStore");
            dynamic store = Activator.CreateInstance(StoreType);
            if (store != null)
            {
                // Handlers are attached before Initialize so the plugin can raise these events at
                // any point after that.
                store.ShowSettingsPanel += new EventHandler(OnSettingsPanelShowed);
                store.ExitApp += new EventHandler(OnExitAppRequested);
                store.Initialize();
                // SetProxy is called only if the plugin type declares a public method with that
                // name; the host assembly's version is passed as a string.
                if (StoreType.GetMethod("SetProxy") != null)
                    store.SetProxy(Proxy, Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Control mainView = store.GetMainView();
                // Layout is suspended so the docking is applied once, when ResumeLayout is called.
                this._pnlPlugin.SuspendLayout();
                this._pnlPlugin.Controls.Clear();
                this._pnlPlugin.Controls.Add(mainView);
                mainView.Dock = DockStyle.Fill;
                this._pnlPlugin.ResumeLayout();
                this._pnlPlugin.BringToFront();
                this._pnlPlugin.Visible = true;
                // The plugin is opened only after its view is docked and visible.
                store.Open();
            }
            else
                ShowError();
        }

        /// <summary>
        /// Passes the plugin's request on with this control as the sender.
        /// </summary>
        private void OnExitAppRequested(object sender, EventArgs e)
        {
            ExitApp(this, EventArgs.Empty);
        }

        private void OnSettingsPanelShowed(object sender, EventArgs e)
        {
            ShowSettingsPanel(this, EventArgs.Empty);
        }

        /// <summary>
        /// The retry button raises the settings-panel request; it does not call Open again.
        /// </summary>
        private void _btnRetry_Click(object sender, EventArgs e)
        {
            this.ShowSettingsPanel(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._pbLoading = new System.Windows.Forms.PictureBox();
            this._lblInfo = new System.Windows.Forms.Label();
            this._pnlLoading = new System.Windows.Forms.Panel();
            this._btnRetry = new System.Windows.Forms.Button();
            this._pnlPlugin = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._pbLoading)).BeginInit();
            this._pnlLoading.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pbLoading
            // 
            this._pbLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._pbLoading.BackColor = System.Drawing.Color.Transparent;
            this._pbLoading.Location = new System.Drawing.Point(114, 158);
            this._pbLoading.Name = "_pbLoading";
            this._pbLoading.Size = new System.Drawing.Size(32, 32);
            this._pbLoading.TabIndex = 0;
            this._pbLoading.TabStop = false;
            // 
            // _lblInfo
            // 
            this._lblInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblInfo.BackColor = System.Drawing.Color.Transparent;
            this._lblInfo.Font = FontManager.GetFont("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this._lblInfo.ForeColor = System.Drawing.Color.Black;
            this._lblInfo.Location = new System.Drawing.Point(160, 141);
            this._lblInfo.Name = "_lblInfo";
            this._lblInfo.Size = new System.Drawing.Size(318, 65);
            this._lblInfo.TabIndex = 1;
            this._lblInfo.Text = "label1";
            this._lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _pnlLoading
            // 
            this._pnlLoading.Controls.Add(this._btnRetry);
            this._pnlLoading.Controls.Add(this._lblInfo);
            this._pnlLoading.Controls.Add(this._pbLoading);
            this._pnlLoading.Controls.Add(this._pnlPlugin);
            this._pnlLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlLoading.Location = new System.Drawing.Point(0, 0);
            this._pnlLoading.Name = "_pnlLoading";
            this._pnlLoading.Size = new System.Drawing.Size(498, 352);
            this._pnlLoading.TabIndex = 2;
            // 
            // _btnRetry
            // 
            this._btnRetry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnRetry.Font = FontManager.GetFont("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this._btnRetry.Location = new System.Drawing.Point(401, 316);
            this._btnRetry.Name = "_btnRetry";
            this._btnRetry.Size = new System.Drawing.Size(79, 25);
            this._btnRetry.TabIndex = 3;
            this._btnRetry.Text = "Retry ...";
            this._btnRetry.UseVisualStyleBackColor = true;
            this._btnRetry.Visible = false;
            this._btnRetry.Click += new System.EventHandler(this._btnRetry_Click);
            // 
            // _pnlPlugin
            // 
            this._pnlPlugin.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlPlugin.Location = new System.Drawing.Point(0, 0);
            this._pnlPlugin.Name = "_pnlPlugin";
            this._pnlPlugin.Size = new System.Drawing.Size(498, 352);
            this._pnlPlugin.TabIndex = 2;
            this._pnlPlugin.Visible = false;
            // 
            // ucStoreView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._pnlLoading);
            this.Name = "ucStoreView";
            this.Size = new System.Drawing.Size(498, 352);
            ((System.ComponentModel.ISupportInitialize)(this._pbLoading)).EndInit();
            this._pnlLoading.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Fetches the version XML with GET and reads the version and file attributes from the root
        /// element. A missing attribute throws, and Open's catch then shows the error.
        /// </summary>
        private void OpenStoreFromServer()
        {
            StreamReader reader;
            string xml = string.Empty;
            HttpWebRequest request = uCoreServices.Server.HttpRequestFactory.CreateRequest(BasicConstant.URL_AppStore_Version);
            request.Method = "GET";
            request.ContentType = "text/xml";
            using (Stream s = request.GetResponse().GetResponseStream())
            {
                using (reader = new StreamReader(s))
                {
                    xml = reader.ReadToEnd();
                }
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            string version = ((XmlElement)doc.DocumentElement).Attributes["version"].Value;
            string file = ((XmlElement)doc.DocumentElement).Attributes["file"].Value;
            if (storeAssm == null || storeAssm.GetName().Version.ToString() != version)
            {
                this.downloadStream = new MemoryStream();
                // The download runs through callbacks, so this method returns at once and loading
                // continues in OnDonwloadComplete.
                this._downloader.Download(file, this.downloadStream, new EventHandler(OnDownloadPrgressChanged), new EventHandler(OnDonwloadComplete));
                return;
            }
            else
            {
                this.state = State.Opened;
                this._lblInfo.Text = TR.Shop.Complete;
                this._pbLoading.Visible = false;
                CreateStoreFromPlugin();
            }

        }

        private void OnDownloadPrgressChanged(object sender, EventArgs e)
        {
            this.downloadProgress = this._downloader.Progress;
        }

        private void OnDonwloadComplete(object sender, EventArgs e)
        {
            if (this.downloadProgress == 100)
            {
                try
                {
                    this.fileStream = new MemoryStream();
                    // Writing leaves the position at the end, so the stream is rewound before the
                    // zip reader reads it.
                    this.downloadStream.Seek(0, SeekOrigin.Begin);
                    ZipFile zipFile = new ZipFile(this.downloadStream);
                    // Only the first zip entry is used, and its content is taken as the assembly.
                    using (Stream s = zipFile.GetInputStream(zipFile[0]))
                    {
                        s.CopyTo(this.fileStream, 1024);
                        this.state = State.Opened;
                        this._lblInfo.Text = TR.Shop.Complete;
                        this._pbLoading.Visible = false;
                        // The assembly is loaded from bytes in memory, so it is never written to
                        // disk.
                        this.storeAssm = Assembly.Load(this.fileStream.ToArray());
                    }
                }
                catch (Exception)
                {
                    this.ShowError();
                    return;
                }
                // The plugin is created only after the load above succeeded.
                CreateStoreFromPlugin();
            }
            else
            {
                // Any final progress other than 100 shows the not-available text instead of the
                // error text, and the retry button stays hidden.
                this._lblInfo.Text = TR.Shop.Calretec_Shop_is_not_available_now;
                this._pbLoading.Visible = false;
                this.state = State.Error;
            }
        }

        private bool OpenPluginStore()
        {
            // Returns true once the local dll has been loaded and its view created, which tells
            // Open to skip the server.
            if (FileSystem.IsFileExists(Application.StartupPath + "\\calretec_store.dll"))
            {
                storeAssm = Assembly.LoadFile(Application.StartupPath + "\\calretec_store.dll");
                CreateStoreFromPlugin();
                return true;
            }
            else
                return false;
        }
    }
}
