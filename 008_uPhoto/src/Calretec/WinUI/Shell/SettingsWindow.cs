using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calretec.Models;
using Microsoft.UI.Xaml;
using uCoreServices;
using uPhoto.Settings;

namespace Calretec.WinUI.SettingsUI
{
    /// <summary>The settings' sections, as the handlers name them.</summary>
    public enum SettingsSection
    {
        General,
        Appearance,
        Advanced,
        Raw,
        Accounts,
        Language,
        Apps
    }

    /// <summary>What the settings window is opened with (ActionHandlers.Action_Settings).</summary>
    public class SettingsContext
    {
        public ProjectSettings Settings { get; set; }
        public SettingsSection InitialSection { get; set; }
        public AccountKind? InitialAccount { get; set; }
        public bool RawExtensionInstalled { get; set; }
        public bool HeicExtensionInstalled { get; set; }
        public Action ChangeStorePath { get; set; }
        public Action ShowKnownFolders { get; set; }
        public Func<Action<Action>, IReadOnlyList<IAccountConnector>> CreateAccountConnectors { get; set; }
    }

    /// <summary>
    /// The settings window. The existing settings dialog (frmSettings with its ucSettings_* pages)
    /// does this job, so it is the window shown here, opened on the section and account the
    /// context names, modal to the main window.
    /// </summary>
    public sealed class SettingsWindow
    {
        private readonly SettingsContext context;

        public SettingsWindow(SettingsContext context)
        {
            this.context = context;
        }

        internal static SettingTypeEnum ToPage(SettingsSection section) => section switch
        {
            SettingsSection.Appearance => SettingTypeEnum.Appearance,
            SettingsSection.Advanced => SettingTypeEnum.Advanced,
            SettingsSection.Raw => SettingTypeEnum.RAW,
            SettingsSection.Accounts => SettingTypeEnum.Accounts,
            SettingsSection.Language => SettingTypeEnum.Lang,
            SettingsSection.Apps => SettingTypeEnum.Apps,
            _ => SettingTypeEnum.General
        };

        internal static AccountType ToAccount(AccountKind? kind) => kind switch
        {
            AccountKind.Flickr => AccountType.Flickr,
            AccountKind.GooglePhotos => AccountType.Google,
            AccountKind.Gmail => AccountType.Gmail,
            AccountKind.SmugMug => AccountType.SmugMug,
            _ => AccountType.None
        };

        /// <summary>True when the user saved the settings (OK), false when cancelled.</summary>
        public Task<bool> ShowAsync(nint owner, ElementTheme theme)
        {
            using var form = new frmSettings();
            // The Accounts page shows Flickr through its connector (the other accounts have controls of their own).
            IAccountConnector flickr = context.CreateAccountConnectors(action => form.BeginInvoke(action)).FirstOrDefault(c => c.Kind == AccountKind.Flickr);
            if (flickr != null)
                form.AccountsPage.SetFlickr(flickr);
            form.Init(context.Settings, context.Settings, ApplicationModel.CurrentModel, ToPage(context.InitialSection), ToAccount(context.InitialAccount));
            // The Import page's Change and Folders buttons are the host's to handle; the new store path is shown back on the page.
            form.moView_Advanced.OnChangePath += (sender, e) => { context.ChangeStorePath(); form.moView_Advanced.StoragePath = context.Settings.DB.LocalPhotoStorePath; };
            form.moView_Advanced.OnFolders += (sender, e) => context.ShowKnownFolders();
            System.Windows.Forms.DialogResult result = form.ShowDialog(System.Windows.Forms.Control.FromHandle(owner) ?? (System.Windows.Forms.IWin32Window)new OwnerWindow(owner));
            // The pages write their values back into the settings only on OK.
            if (result == System.Windows.Forms.DialogResult.OK)
                form.Finit();
            return Task.FromResult(result == System.Windows.Forms.DialogResult.OK);
        }

        /// <summary>The main (WinUI) window as a WinForms dialog owner.</summary>
        internal sealed class OwnerWindow : System.Windows.Forms.IWin32Window
        {
            public OwnerWindow(nint handle) => Handle = handle;
            public IntPtr Handle { get; }
        }
    }
}
