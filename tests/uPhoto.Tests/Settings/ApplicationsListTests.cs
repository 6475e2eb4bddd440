using System.Collections.Generic;
using Calretec.Platform.Win;
using uCoreServices;
using uPhoto.Settings;
using Xunit;

namespace uPhoto.Tests.Settings
{
	// The settings are one static object per process, as the library tests use them.
	[Collection("Library")]
	public class ApplicationsListTests
	{
		[Fact]
		public void FinitStoresTheListedProgramsPathsAndTheHideChoice()
		{
			ProjectSettings saved = uCoreServices.Settings.ProjectSettings;
			try
			{
				var settings = new ProjectSettings();
				settings.ApplicationsToEdit.ApplicationPaths.Add(@"C:\Old\old.exe");
				uCoreServices.Settings.ProjectSettings = settings;
				var model = new ChangeApplicationsListModel
				{
					Applications = new List<FileAssociations.AssociationDescriptor>
					{
						new FileAssociations.AssociationDescriptor { AppName = "Paint", OpenCommand = @"C:\Apps\paint.exe" },
						new FileAssociations.AssociationDescriptor { AppName = "Viewer", OpenCommand = @"C:\Apps\viewer.exe" },
					},
					HideDefaults = true,
				};

				model.Finit();

				// The stored list is replaced by the model's programs, kept as their paths, which
				// GetApplicationDescriptor reads back on the next start.
				Assert.Equal(new[] { @"C:\Apps\paint.exe", @"C:\Apps\viewer.exe" }, settings.ApplicationsToEdit.ApplicationPaths);
				Assert.True(settings.ApplicationsToEdit.HideDefaultPrograms);
			}
			finally
			{
				uCoreServices.Settings.ProjectSettings = saved;
			}
		}
	}
}
