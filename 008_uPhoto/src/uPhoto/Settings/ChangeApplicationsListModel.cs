/*
 * Holds the application list and hide-defaults flag while they are edited. Finit stores each
 * OpenCommand as a saved path. Applications must be non-null when it is called.
 */
using System.Collections.Generic;
using System.Linq;
using uCoreServices;
using static uCoreServices.Settings;
using static Calretec.Platform.Win.FileAssociations;

namespace uPhoto.Settings
{
    public class ChangeApplicationsListModel
    {
        #region Public

        public List<AssociationDescriptor> Applications;
        public bool HideDefaults;

        public void Finit()
        {
            uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.ApplicationPaths = Applications.Select(o => o.OpenCommand).ToList();
            uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.HideDefaultPrograms = HideDefaults;
        }

        #endregion
    }
}
