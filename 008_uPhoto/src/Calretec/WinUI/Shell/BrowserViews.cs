using System;
using Microsoft.UI.Xaml.Controls;

namespace Calretec.WinUI.Dialogs
{
    /// <summary>
    /// The import screen shown in the content frame when the import node is opened
    /// (ImportActions.Action_ImportToLibrary): its plainest form, a page the import browser fills
    /// with the source the user picks.
    /// </summary>
    public sealed class ImportBrowserView : UserControl
    {
        public ImportBrowserView()
        {
            Content = new Grid();
            Loaded += (sender, e) => DispatcherQueue.TryEnqueue(ShowBrowser);
        }

        /// <summary>
        /// The import screen (a WinForms control, shown in a dialog of its own): a folder browser
        /// whose Import asks for the import of the folders and files picked (ImportRequestRegular).
        /// </summary>
        public uPhoto.Controls.ucImportView Browser { get; } = new uPhoto.Controls.ucImportView();

        /// <summary>Shows the import screen on the folder last imported from.</summary>
        public void ShowBrowser()
        {
            Browser.FirstPath = uCoreServices.Settings.ProjectSettings?.DB.LastImportPath;
            Browser.OnIsAllowedToStartImport = (drive, e) => ImportHost.MayStart();
            Browser.OnCallStopImport = (sender, e) => ImportHost.Stop(false);
            using (var form = new System.Windows.Forms.Form { Text = uPhoto.TR.Tree.Import_to_Library, ClientSize = Browser.Size })
            {
                Browser.Dock = System.Windows.Forms.DockStyle.Fill;
                form.Controls.Add(Browser);
                Browser.Init_2();
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.ImportRequestRegular(Browser.BuildImportProgress()));
                form.Controls.Remove(Browser);
            }
        }
    }
}

namespace Calretec.WinUI.Dialogs
{
    /// <summary>What the import screens ask their host: an import starts while no other runs, and the running one stops or is cancelled.</summary>
    internal static class ImportHost
    {
        internal static bool MayStart() => uCoreServices.DataContext.Instance.ImportJob == null;

        internal static void Stop(bool cancel)
        {
            var job = uCoreServices.DataContext.Instance.ImportJob;
            if (job == null)
                return;
            if (cancel)
                uCoreServices.Jobs.JobManager.Instance.Cancel(job);
            else
                uCoreServices.Jobs.JobManager.Instance.Stop(job);
        }
    }
}

namespace Calretec.WinUI.MemoryCardBrowser
{
    /// <summary>
    /// The memory card / device screen: the drive node it shows (McBrowser).
    /// </summary>
    public sealed class McBrowserView : UserControl
    {
        public McBrowserView()
        {
            Content = new Grid();
            Browser.OnImport_Start += (sender, e) => Calretec.WinUI.Dialogs.ImportHost.MayStart();
            Browser.OnImport_Stop += (sender, e) => Calretec.WinUI.Dialogs.ImportHost.Stop(false);
            Browser.OnImport_Cancel += (sender, e) => Calretec.WinUI.Dialogs.ImportHost.Stop(true);
            Loaded += (sender, e) => DispatcherQueue.TryEnqueue(ShowBrowser);
        }

        /// <summary>
        /// Shows the memory card screen in a window of its own (a WinForms control can't stand in
        /// the WinUI frame); its Import asks for the import itself.
        /// </summary>
        public void ShowBrowser()
        {
            if (Browser.Parent != null)
                return;
            var form = new System.Windows.Forms.Form { Text = uPhoto.TR.Tree.Import_to_Library, ClientSize = Browser.Size };
            Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            form.Controls.Add(Browser);
            form.FormClosed += (sender, e) => form.Controls.Remove(Browser);
            form.Show();
        }

        public Calretec.UI.DriveNode McBrowser { get; set; }

        /// <summary>
        /// The memory card screen (a WinForms control): it lists the drive's photos, hides those the
        /// library holds already and asks for their import (ImportRequestRegular).
        /// </summary>
        public uPhoto.Controls.MemoryCardBrowser.ucMCBrowser Browser { get; } = new uPhoto.Controls.MemoryCardBrowser.ucMCBrowser();

        /// <summary>Shows the given drive (a drive node or its drive) in the memory card screen.</summary>
        public void Update(object drive)
        {
            uCoreServices.FAL.DriveInfoExt info = (drive as Calretec.UI.DriveNode)?.Drive ?? drive as uCoreServices.FAL.DriveInfoExt;
            if (info == null)
                return;
            System.Collections.Generic.List<uStorage.Data.RemovableFile> imported;
            using (new uStorage.DBSessionRead(uStorage.DB.DBInstance))
                imported = System.Linq.Enumerable.ToList(uStorage.DB.DBInstance.Executor.PhotosFromMemoryCards);
            Browser.Init(info, imported);
        }
    }
}

namespace Calretec.WinUI.Dialogs
{
    /// <summary>
    /// Shown when photos could not be read from an iPhone: what went wrong and how to set the phone
    /// so its photos can be imported.
    /// </summary>
    public sealed class IPhoneFixDialog
    {
        public async System.Threading.Tasks.Task ShowAsync(Microsoft.UI.Xaml.XamlRoot xamlRoot, Microsoft.UI.Xaml.ElementTheme theme)
        {
            var dialog = new ContentDialog
            {
                XamlRoot = xamlRoot,
                RequestedTheme = theme,
                Title = uPhoto.TR.Import.Oh_Snap_iPhone,
                Content = new TextBlock { Text = uPhoto.TR.Import.Oh_Snap_instructions, TextWrapping = Microsoft.UI.Xaml.TextWrapping.Wrap },
                CloseButtonText = uPhoto.TR.Buttons.Close
            };
            await dialog.ShowAsync();
        }
    }
}
