/*
 * Lets the user pick the default editor for a file extension. Init builds the model from the
 * system associations plus the editors configured in project settings, then shows the view
 * modally. Each OnAdd from the view stores the chosen program path under the extension in project
 * settings.
 */
using Calretec.Platform.Win;
using Calretec.UI.Services;
using System;
using uCoreServices;

namespace Calretec.UI
{
    public class SetDefaultEditorController
    {
        public SetDefaultEditorModel Model;
        public SetDefaultEditorView View;
        public void Init(string extension)
        {
            // Lowercasing makes ".JPG" and ".jpg" use the same settings key.
            extension = extension.ToLower();
            Model = new SetDefaultEditorModel();
            Model.Applications = FileAssociations.GetAssociations(extension);

            foreach (string appPath in uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.ApplicationPaths)
            {
                var desc = FileAssociations.GetApplicationDescriptor(appPath);
                // Configured paths that yield no descriptor are left out of the list.
                if (desc != null)
                {
                    Model.Applications.Add(desc);
                }
            }

            Model.Extension = extension;

            View = new SetDefaultEditorView();
            View.OnAdd += View_OnAdd;
            View.Render(Model);
            // OnAdd is subscribed before this blocking call, so picks made while the dialog is
            // open are saved.
            View.ShowDialog();
        }

        private void View_OnAdd(string path)
        {
            // Creates the key if it is missing, then overwrites it, so a second pick for the same
            // extension replaces the first.
            if (!uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.DefaultEditProgram.ContainsKey(Model.Extension))
            {
                uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.DefaultEditProgram.Add(Model.Extension, string.Empty);
            }
            uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.DefaultEditProgram[Model.Extension] = path;
        }
    }
}
