/*
 * Connects a backup view to its model: Run subscribes to the view's backup and change-path events,
 * renders the model and shows the view modally. Changing the path updates the model and
 * re-renders, while the backup handler only re-renders the current model.
 */
using System;
using System.IO;
using System.Windows.Forms;
using uCoreServices.IO;
using uPhoto;
namespace Calretec.UI
{
    public  class LibraryBackupController
    {
        LibraryBackupView _view;
        LibraryBackupModel _model;
        public void Run(LibraryBackupView view, LibraryBackupModel model)
        {
            this._view = view;
            this._model = model;
            _view.OnBackup += _Backup;
            _view.OnChangePath += _ChangePath;
            _view.Render(model);
            _view.ShowDialog();
        }
        /// <summary>
        /// The folder picker starts at the model's path only when that path is non-empty and
        /// exists; cancelling the picker leaves the model and view unchanged.
        /// </summary>
        void _ChangePath(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(this._model.Path))
            {
                if (FileSystem.IsDirectoryExists(this._model.Path))
                {
                    dlg.SelectedPath = this._model.Path;
                }
            }
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this._model.Path = dlg.SelectedPath;
                this._view.Render(this._model);
            }
        }
        void _Backup(object sender, EventArgs e)
        {
            this._view.Render(this._model);
        }
    }
}
