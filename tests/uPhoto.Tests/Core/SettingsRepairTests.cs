using System.IO;
using System.Reflection;
using uCoreServices;
using uStorage;
using Xunit;

namespace uPhoto.Tests.Core
{
	// AppSettings repairs the project settings file it reads at start (ReadProjectSettings).
	[Collection("Library")]
	public class SettingsRepairTests
	{
		private static ProjectSettings Read(string json)
		{
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, json);
				MethodInfo read = typeof(AppSettings).GetMethod("ReadProjectSettings", BindingFlags.NonPublic | BindingFlags.Static);
				return (ProjectSettings)read.Invoke(null, new object[] { file });
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void MissingOrUnknownLayoutModeIsRepaired()
		{
			// An older file has only SquareGrid: the layout is taken from it.
			Assert.Equal(ThumbnailLayoutMode.Squared, Read("{\"ThumbViewer\":{\"SquareGrid\":true}}").ThumbViewer.LayoutMode);
			// An unknown value falls back to Default, and SquareGrid follows the layout.
			ProjectSettings unknown = Read("{\"ThumbViewer\":{\"LayoutMode\":7,\"SquareGrid\":true}}");
			Assert.Equal(ThumbnailLayoutMode.Default, unknown.ThumbViewer.LayoutMode);
			Assert.False(unknown.ThumbViewer.SquareGrid);
			// A file holding null gives fresh settings.
			Assert.NotNull(Read("null").ThumbViewer);
		}
	}
}
