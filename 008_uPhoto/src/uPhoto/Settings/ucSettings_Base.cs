using Calretec.Models;
using uCoreServices;
using uPhoto.Controls;
using uStorage;

namespace uPhoto.Settings
{
	/// <summary>
	/// A page of the settings dialog: Init reads the settings into the page, Finit writes the
	/// page back into the same settings objects.
	/// </summary>
	public class ucSettings_Base : UserControlTR
	{
		protected ProjectSettings moSettings;

		protected ProjectSettings2 moSettings2;

		public virtual void Init(ProjectSettings settings, ProjectSettings2 settings2, ApplicationModel model)
		{
		}

		public virtual void Finit()
		{
		}
	}
}
