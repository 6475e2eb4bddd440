/*
 * Loads the saved list of applications into a model, shows it in the settings view, and applies
 * add and remove actions from the view. Each saved path is turned into a descriptor by
 * GetApplicationDescriptor, and paths that yield null are dropped. Changes are kept only in the
 * model; writing them back to settings happens in the model's Finit.
 */
using uPhoto.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static Calretec.Platform.Win.FileAssociations;
using static uCoreServices.Settings;
using uCoreServices;

namespace uPhoto.Settings
{
    public class ChangeApplicationsListController
    {
        #region Public

        public ChangeApplicationsListModel Model;
        public ucSettings_Apps View;

        public void Run(ucSettings_Apps view)
        {
            Model = new ChangeApplicationsListModel();

            Model.Applications = new List<AssociationDescriptor>();
            foreach (string path in uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.ApplicationPaths)
            {
                var d = GetApplicationDescriptor(path);
                if (d != null)
                    Model.Applications.Add(d);
            }

            Model.HideDefaults = uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.HideDefaultPrograms;

            View = view;
            View.OnAdd += View_OnAdd;
            View.OnRemove += View_OnRemove;

            View.Render(Model);
        }

        void View_OnRemove(object sender, EventArgs e)
        {            
            // The view's control carries its descriptor in Tag, which identifies the entry to
            // remove.
            AssociationDescriptor d = (sender as Control).Tag as AssociationDescriptor;
            Model.Applications.Remove(d);
            View.Render(Model);
        }

        /// <summary>
        /// Only one existing .exe can be picked. A descriptor whose OpenCommand is already listed
        /// is ignored without re-rendering, and so is a null descriptor.
        /// </summary>
        void View_OnAdd(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.DefaultExt = "exe";
            dlg.Multiselect = false;
            dlg.Filter = string.Format("{0}(*.exe)|*.exe", TR.General.Applications);
            
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (uCoreServices.IO.FileSystem.IsFileExists(dlg.FileName))
                {
                    var d = GetApplicationDescriptor(dlg.FileName);

                    if (d != null)
                    {
                        if (Model.Applications.Any(o => o.OpenCommand == d.OpenCommand))
                            return;

                        Model.Applications.Add(d);
                        View.Render(Model);
                    }
                }
            }
        }


        #endregion
    }
}
