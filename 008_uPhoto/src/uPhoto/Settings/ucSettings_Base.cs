using Calretec.Models;
using uCoreServices;
using uPhoto.Controls;

namespace uPhoto.Settings
{
	/// <summary>
	/// A page of the settings dialog: Init reads the settings into the page, Finit writes the
	/// page back into the same settings objects.
	/// </summary>
	public class ucSettings_Base : UserControlTR
	{
		protected ProjectSettings moSettings;

		/// <summary>
		/// The library's part of the settings (tracked folders and the like), which ProjectSettings
		/// holds together with the rest.
		/// </summary>
		protected ProjectSettings moSettings2;

		public virtual void Init(ProjectSettings settings, ProjectSettings settings2, ApplicationModel model)
		{
		}

		public virtual void Finit()
		{
		}
	}
}
